/*
 * Writes pictures to a Radio process through the two picture buttons and through the full write
 * menu handler. Each test then reads the radio's image file to check where and how the bytes
 * landed. The boot picture starts at block 857 as 160-pixel rows of two-byte, low-byte-first
 * pixels. The picture pack starts at block 897 and has room for 152 blocks.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class PictureTests
    {
        /// <summary>
        /// The 897 − 857 = 40 blocks between these offsets are the boot picture area.
        /// </summary>
        const int StartPic = 857 * Radio.Block, Pack = 897 * Radio.Block;

        // Left half red, right half blue.
        static string RedBluePicture()
        {
            // A ".png" name is appended to the temporary file name, and the bitmap is saved there
            // as PNG.
            string file = Path.GetTempFileName() + ".png";
            using (Bitmap b = new Bitmap(16, 8))
            {
                for (int x = 0; x < 16; x++)
                    for (int y = 0; y < 8; y++)
                        b.SetPixel(x, y, x < 8 ? Color.Red : Color.Blue);
                b.Save(file, ImageFormat.Png);
            }
            return file;
        }

        static int Pixel(byte[] image, int x, int y)
        {
            // Example: pixel (40, 64) sits at StartPic + (64 × 160 + 40) × 2 = StartPic + 20560,
            // with that byte as the low half.
            return image[StartPic + (y * 160 + x) * 2] | image[StartPic + (y * 160 + x) * 2 + 1] << 8;
        }

        /// <summary>
        /// Same as Harness.Exchange, but with no password.
        /// </summary>
        static void Press(Harness h, Radio radio, string button)
        {
            h.Get<ComboBox>("cboxCom").Text = radio.Port;
            h.Call(button + "_Click", null, EventArgs.Empty);
            h.Pump(() => h.Messages.Count > 0 && !h.Get<SerialPort>("Comm").IsOpen);
        }

        [Fact]
        public void BootPictureIsWrittenInTheRadiosColours()
        {
            using (Radio radio = new Radio(Radio.Blank("")))
            using (Harness h = new Harness())
            {
                // Pressed before any picture is loaded, the button is expected to refuse with a
                // message.
                Press(h, radio, "BtnWritePIC1");
                Assert.Equal(new[] { "Open a picture first!" }, h.Messages);
                h.Messages.Clear();
                h.Call("LoadStartPic", RedBluePicture());
                Press(h, radio, "BtnWritePIC1");
                Assert.Equal(new[] { "Completed!" }, h.Messages);
                // The counter shows 40, the number of blocks in the boot picture area.
                Assert.Equal("40", h.Get<Label>("labCntPIC").Text);
                byte[] image = radio.Image();
                // The 16 × 8 source is spread over the whole area. Its red left half is stored as
                // 0x001F and its blue right half as 0xF800, and the far corner (159, 127) is
                // filled too.
                Assert.Equal(0x001F, Pixel(image, 40, 64));
                Assert.Equal(0xF800, Pixel(image, 120, 64));
                Assert.Equal(0xF800, Pixel(image, 159, 127));
            }
        }

        [Fact]
        public void PackIsWrittenAsItIsAndATooLongOneRefused()
        {
            string big = Path.GetTempFileName(), pack = Path.GetTempFileName();
            // One byte more than the 152 KiB pack area, so loading is refused and flgPackLoaded
            // stays false.
            File.WriteAllBytes(big, new byte[152 * 1024 + 1]);
            // A varying pattern, so bytes written at a wrong offset would not match.
            byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(pack, data);
            using (Radio radio = new Radio(Radio.Blank("")))
            using (Harness h = new Harness())
            {
                h.Call("LoadPicPack", big);
                Assert.Equal(new[] { "File too large!" }, h.Messages);
                Assert.False(h.Get<bool>("flgPackLoaded"));
                h.Messages.Clear();
                h.Call("LoadPicPack", pack);
                Press(h, radio, "BtnWritePIC2");
                Assert.Equal(new[] { "Completed!" }, h.Messages);
                // The counter shows 152, the pack area's size in blocks.
                Assert.Equal("152", h.Get<Label>("labCntPIC2").Text);
                byte[] image = radio.Image();
                Assert.Equal(data, image.Skip(Pack).Take(3000));
                // Past the 3000 loaded bytes, the rest of the pack area is expected to hold 0xFF.
                Assert.All(image.Skip(Pack + 3000).Take(152 * 1024 - 3000), b => Assert.Equal(0xFF, b));
            }
        }

        [Fact]
        public void WriteTakesTheBootPictureAlongWhenItIsOn()
        {
            using (Radio radio = new Radio(Radio.Blank("")))
            using (Harness h = new Harness())
            {
                h.Call("LoadStartPic", RedBluePicture());
                // With the box checked, the full write is expected to send the boot picture too.
                h.Get<CheckBox>("chboxStartPIC").Checked = true;
                h.Exchange("mbtnWrite_Click", radio, "");
                Assert.Equal(new[] { "Completed!" }, h.Messages);
                // 221 is higher than the 181 that ReadTests expects from a read by exactly the 40
                // picture blocks.
                Assert.Equal(221, h.Get<int>("cntProgress"));
                Assert.Equal(0xF800, Pixel(radio.Image(), 120, 64));
            }
        }
    }
}
