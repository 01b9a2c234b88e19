/*
 * Builds a radio image on Radio.Blank with a password and plants a few settings, two channels,
 * VFO-A, one zone, an FM preset and a DTMF code. The image is read through the read menu handler,
 * and the test checks that each page shows what was planted. Wrong passwords must leave every page
 * at the fresh form's defaults. A port that cannot be opened must raise exactly one message, leave
 * flgComState at 0 and create no FormRead.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class ReadTests
    {
        /// <summary>
        /// Region starts in 1024-byte blocks: settings at block 8, channels at 16, zones at 112, FM
        /// presets at 856.
        /// </summary>
        const int CFG = 8 * Radio.Block, Channels = 16 * Radio.Block, Zones = 112 * Radio.Block, FM = 856 * Radio.Block;

        static byte[] Image()
        {
            // Blank writes this password at the start of the settings block, where the read
            // compares it.
            byte[] image = Radio.Blank("1234");
            image[CFG + 16] = 1;                              // boot picture on
            image[CFG + 93] = 1;                              // key beep on
            image[CFG + 140] = 4;                             // zone of A: 5
            Encoding.ASCII.GetBytes("RADIO1").CopyTo(image, CFG + 76);
            // The 0xFF right after the name ends it, so the name box shows just "RADIO1".
            image[CFG + 76 + 6] = 0xFF;
            Encoding.ASCII.GetBytes("123").CopyTo(image, CFG + 522);   // DTMF-01
            image[CFG + 537] = 3;
            // Bytes 20 to 23, 0x78 0x56 0x34 0x12, are expected to show as "12345678" at the start
            // of the 24-digit code column.
            byte[] channel = { 0, 1, 1, 1, 0x9E, 0x12, 0xF0, 0x03, 0xDE, 0x00, 0xF0, 0x03, 0xDE, 0x00, 0x13, 0x20,
                1, 0, 0, 0x80, 0x78, 0x56, 0x34, 0x12, 0, 0, 0, 0, 0, 0, 0, 0 };
            channel.CopyTo(image, Channels);                  // channel 1: 145.50000, 67.0, D023N, mid power, narrow, scanned
            // The name is stored with code page 936 at offset 32 of the 48-byte record.
            Encoding.GetEncoding(936).GetBytes("基地").CopyTo(image, Channels + 32);
            channel.CopyTo(image, Channels + 48);             // channel 2, no name
            // A tone of 0xFF 0xFF is expected to read as "None".
            image[Channels + 48 + 4] = image[Channels + 48 + 5] = 0xFF;   // its RX tone unprogrammed
            channel.CopyTo(image, CFG + Radio.Block);         // VFO-A
            image[CFG + Radio.Block + 6] = 0x60;              // 146.52000 = 0xDF9260
            image[CFG + Radio.Block + 7] = 0x92;
            image[CFG + Radio.Block + 8] = 0xDF;
            Encoding.ASCII.GetBytes("Home").CopyTo(image, Zones + 4);
            // Members are two-byte, low-byte-first, zero-based channel indices. The 0xFF that
            // Blank leaves after them ends the list, so slot 3 stays empty.
            new byte[] { 1, 0, 0, 0 }.CopyTo(image, Zones + 20);   // zone 1: channel 2, then channel 1
            new byte[] { 0xF9, 0x03 }.CopyTo(image, FM + 9);       // FM preset 1: 101.7
            return image;
        }

        [Fact]
        public void ReadFillsEveryPage()
        {
            using (Radio radio = new Radio(Image()))
            using (Harness h = new Harness())
            {
                // The password matches the one planted, so the read runs to completion.
                h.Exchange("mbtnRead_Click", radio, "1234");
                Assert.Equal(new[] { "Completed!" }, h.Messages);
                string[] row = h.Texts("listChannel", 0);
                Assert.Equal(new[] { "145.50000", "67.0", "145.50000", "D023N", "Mid", "Narrow", "Yes", "Allow TX", "Off", "Off",
                    "Off", "Normal", "123456780000000000000000", "基地", "FM" }, row.Skip(2));
                // Row 1024 is VFO-A, which shows its own frequency rather than channel 1's.
                Assert.Equal("146.52000", h.Row("listChannel", 1024).SubItems[2].Text);
                Assert.Equal("None", h.Row("listChannel", 1).SubItems[3].Text);
                // Channel 3 keeps Blank's 0xFF bytes, so its row stays empty.
                Assert.Equal("", h.Row("listChannel", 2).SubItems[2].Text);
                Assert.Equal("Home", h.Row("listZone", 0).SubItems[2].Text);
                Assert.Equal("2 145.50000", h.Row("ListZoneChecked", 0).SubItems[2].Text);
                Assert.Equal("1 基地", h.Row("ListZoneChecked", 1).SubItems[2].Text);
                Assert.Equal("", h.Row("ListZoneChecked", 2).SubItems[2].Text);
                Assert.Equal("101.7", h.Row("listFM", 0).SubItems[2].Text);
                Assert.Equal("123", h.Row("listDTMF", 0).SubItems[3].Text);
                Assert.True(h.Get<CheckBox>("chboxStartPIC").Checked);
                // The planted key-beep byte 1 selects index 1.
                Assert.Equal(1, h.Get<ComboBox>("cboxKeyBeep").SelectedIndex);
                Assert.Equal(5, h.Get<NumericUpDown>("numZoneOfA").Value);
                Assert.Equal("RADIO1", h.Get<TextBox>("txtName").Text);
                Assert.Equal(181, h.Get<int>("cntProgress"));
            }
        }

        [Theory]
        [InlineData("9999")]
        [InlineData("707070")]
        public void WrongPasswordLeavesThePages(string password)
        {
            using (Radio radio = new Radio(Image()))
            using (Harness h = new Harness())
            {
                h.Exchange("mbtnRead_Click", radio, password);
                Assert.Equal(new[] { "Password Error!" }, h.Messages);
                // A fresh form's defaults: an empty channel row and zone 1 named "Zone-001".
                Assert.Equal("", h.Row("listChannel", 0).SubItems[2].Text);
                Assert.Equal("Zone-001", h.Row("listZone", 0).SubItems[2].Text);
                Assert.False(h.Get<CheckBox>("chboxStartPIC").Checked);
            }
        }
    
        [Fact]
        public void PortThatCannotOpenShowsWhyAndStartsNothing()
        {
            using (Harness h = new Harness())
            {
                // A path that does not exist, so opening the port fails before any exchange
                // starts.
                h.Get<ComboBox>("cboxCom").Text = "/nonexistent/port";
                h.Call("mbtnRead_Click", null, EventArgs.Empty);
                Assert.Single(h.Messages);
                Assert.Equal(0, h.Get<int>("flgComState"));
                Assert.Null(h.Get<Form>("FormRead"));
            }
        }
    }
}
