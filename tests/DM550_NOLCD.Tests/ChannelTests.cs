/*
 * Drives MainForm's channel list through Harness: a row is opened by clicking it, filled through
 * the editor controls, and committed by clicking another row or by pressing Enter. Round-trip
 * tests pack the row into its 48-byte record, copy that record into a second, fresh form and
 * unpack it there, so the row text can only come from the record. Other cases check which edits
 * leave a row as it was, that the VFO rows after the 1024 channel rows keep their fixed names, the
 * band limits of CheckFreq, and the tone codes of SaveSubaudio and SetSubaudio.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class ChannelTests
    {
        /// <summary>
        /// Calls the editor's key handler directly with no sender; the Enter key alone is what the
        /// handler is expected to act on.
        /// </summary>
        static void Enter(Harness h)
        {
            h.Call("ChannelEditor_KeyDown", null, new KeyEventArgs(Keys.Enter));
        }

        [Fact]
        public void EditedRowSurvivesItsRecord()
        {
            // Declared outside both forms so the packed bytes and the expected row outlive the
            // first Harness.
            byte[] record;
            string[] row;
            using (Harness h = new Harness())
            {
                // Row index 4 is channel 5; the click is expected to show the frequency box for
                // editing.
                h.Click("listChannel", 4);
                Assert.True(h.Get<TextBox>("txtRxFreq").Visible);
                h.Get<TextBox>("txtRxFreq").Text = "145.5";
                h.Get<ComboBox>("cboxRxSub").Text = "67";
                h.Get<ComboBox>("cboxTxSub").Text = "D023I";
                // A non-ASCII name checks that the 48-byte record carries multibyte text and gives
                // back the same characters.
                h.Get<TextBox>("textCHName").Text = "中文台";
                h.Click("listChannel", 6);             // commits row 5, opens row 7
                // The newly opened row 7 is empty, so the editor's frequency box comes up blank.
                Assert.Equal("", h.Get<TextBox>("txtRxFreq").Text);
                row = h.Texts("listChannel", 4);
                // Sub-items 0 and 1 are skipped. The untyped TX frequency follows the RX one,
                // "145.5" is padded to five decimals, "67" becomes "67.0", and every untouched
                // field takes the default shown here.
                Assert.Equal(new[] { "145.50000", "67.0", "145.50000", "D023I", "High", "Wide", "No", "Allow TX", "Off", "Off", "Off",
                    "Normal", new string('0', 24), "中文台", "FM" }, row.Skip(2));
                // SaveSingle packs row 4 into bufAll at 4 × 48 = 192, the slot the next line
                // copies out.
                h.Call("SaveSingle", 4);
                record = h.Get<byte[]>("bufAll").Skip(4 * 48).Take(48).ToArray();
            }
            using (Harness h = new Harness())
            {
                record.CopyTo(h.Get<byte[]>("bufAll"), 4 * 48);
                // SetChInfo unpacks the copied record into row 4 of the second form.
                h.Call("SetChInfo", 4);
                Assert.Equal(row, h.Texts("listChannel", 4));
            }
        }

        /// <summary>
        /// Commits 438.5 to row 0, then tries three edits that should be refused: text that is not
        /// a number, 700 (inside the 660–839.9 gap that CheckFreq rejects), and a tone missing from
        /// the tone list.
        /// </summary>
        [Fact]
        public void RefusedValuesLeaveTheRowAndAnEmptyFrequencyEmptiesIt()
        {
            using (Harness h = new Harness())
            {
                h.Click("listChannel", 0);
                h.Get<TextBox>("txtRxFreq").Text = "438.5";
                Enter(h);
                string[] row = h.Texts("listChannel", 0);
                foreach (string[] edit in new[] { new[] { "txtRxFreq", "abc" }, new[] { "txtRxFreq", "700" }, new[] { "cboxRxSub", "D029N" } })
                {
                    // Each edit reopens row 0, so it starts from the committed row rather than
                    // from the previous refused text.
                    h.Click("listChannel", 0);
                    h.Get<Control>(edit[0]).Text = edit[1];
                    Enter(h);
                    Assert.Equal(row, h.Texts("listChannel", 0));
                }
                h.Click("listChannel", 0);
                h.Get<TextBox>("txtRxFreq").Text = "";
                Enter(h);
                // An empty frequency empties the row: sub-item 2, the RX frequency, and sub-item
                // 15, the name column, both come back blank.
                Assert.Equal("", h.Row("listChannel", 0).SubItems[2].Text);
                Assert.Equal("", h.Row("listChannel", 0).SubItems[15].Text);
            }
        }

        [Fact]
        public void VfoRowKeepsItsNameAndSurvivesItsRecord()
        {
            byte[] record;
            string[] row;
            using (Harness h = new Harness())
            {
                // Row 1025 is VFO index 1. SaveVFO(1) below stores it at 1024 + 48 in bufCFG, one
                // 48-byte record after VFO-A.
                h.Click("listChannel", 1025);
                h.Get<TextBox>("txtRxFreq").Text = "440.125";
                h.Get<TextBox>("textCHName").Text = "mine";
                h.Get<ComboBox>("cboxPower").SelectedIndex = 1;
                h.Get<TextBox>("textMuteCode").Text = "12ab";
                Enter(h);
                row = h.Texts("listChannel", 1025);
                Assert.Equal("440.12500", row[2]);
                // The typed name "mine" does not reach the row: a VFO row keeps "VFO-B" in its
                // name column.
                Assert.Equal("VFO-B", row[15]);
                // The mute code is upper-cased and padded with zeros to 24 characters: "12ab"
                // becomes "12AB" followed by 20 zeros.
                Assert.Equal("12AB" + new string('0', 20), row[14]);
                h.Call("SaveVFO", 1);
                record = h.Get<byte[]>("bufCFG").Skip(1024 + 48).Take(48).ToArray();
            }
            using (Harness h = new Harness())
            {
                record.CopyTo(h.Get<byte[]>("bufCFG"), 1024 + 48);
                h.Call("SetVFOChInfo", 1);
                Assert.Equal(row, h.Texts("listChannel", 1025));
            }
        }

        /// <summary>
        /// Accepted ranges as asserted: 18 through 659.5 and 840 through 999. 17, 660, 839.9 and
        /// 1000 are rejected, and so are malformed texts such as "145.5.5" and ".5". An accepted
        /// value comes back with five decimals.
        /// </summary>
        [Theory]
        [InlineData("17", "")]
        [InlineData("18", "18.00000")]
        [InlineData("659.5", "659.50000")]
        [InlineData("660", "")]
        [InlineData("839.9", "")]
        [InlineData("840", "840.00000")]
        [InlineData("999", "999.00000")]
        [InlineData("1000", "")]
        [InlineData("145.5.5", "")]
        [InlineData("50.5", "50.50000")]
        [InlineData(".5", "")]
        public void CheckFreqKeepsTheBands(string text, string expected)
        {
            // The form is never shown; CheckFreq works on a bare instance.
            Assert.Equal(expected, new MainForm().CheckFreq(text));
        }

        [Theory]
        [InlineData("67.0", 0x12, 0x9E)]
        [InlineData("D023N", 0x20, 0x13)]
        [InlineData("D754I", 0x31, 0xEC)]
        [InlineData("None", 0, 0)]
        public void ToneSurvivesItsCode(string tone, int high, int low)
        {
            MainForm form = new MainForm();
            // The second argument is false only for "None", which encodes to 0.
            int code = form.SaveSubaudio(tone, tone != "None");
            Assert.Equal(high << 8 | low, code);
            // The code is split high byte first into a two-byte array, and decoding it must give
            // back the original tone text.
            Assert.Equal(tone, form.SetSubaudio(new[] { (byte)(code >> 8), (byte)code }));
        }
    }
}
