/*
 * Round-trip tests that drive the window's write and read handlers against a Radio built by
 * Radio.Blank with a given password. A single Radio instance is shared by a writing harness and a
 * fresh reading harness. The read harness starts from the defaults, so any edited value it shows
 * can only have come from the radio. The password tests compare the radio's whole image, or the
 * bytes at block 8, after a write.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class WriteTests
    {
        /// <summary>
        /// Texts fill the sub-items from column 2 onward, so texts[0] is the frequency column. For
        /// example, SetRow(h, 1025, "150.12500") changes only column 2 of row 1025.
        /// </summary>
        static void SetRow(Harness h, int row, params string[] texts)
        {
            for (int i = 0; i < texts.Length; i++) h.Row("listChannel", row).SubItems[2 + i].Text = texts[i];
        }

        [Fact]
        public void WriteThenReadGivesTheSamePages()
        {
            // These fifteen values fill columns 2 to 16 of row 9. They include Chinese text, so
            // the name field must survive a non-ASCII round trip.
            string[] channel = { "438.50000", "D023I", "430.00000", "88.5", "Low", "Narrow", "Yes", "Channel Free", "3", "On",
                "45", "Encrypt 2", "0123456789ABCDEF01234567", "中继台", "AM" };
            using (Radio radio = new Radio(Radio.Blank("")))
            {
                using (Harness h = new Harness())
                {
                    h.Get<CheckBox>("chboxAPO").Checked = true;
                    h.Get<ComboBox>("cboxStep").SelectedIndex = 4;
                    h.Get<NumericUpDown>("numHighTemp").Value = -20;
                    h.Get<NumericUpDown>("numCHA").Value = 300;
                    h.Get<NumericUpDown>("numSecond").Value = 30;
                    h.Get<TextBox>("txtName").Text = "中文名";
                    SetRow(h, 9, channel);
                    SetRow(h, 1025, "150.12500");
                    // Exchange runs the named click handler against the radio with the given
                    // password text.
                    h.Exchange("mbtnWrite_Click", radio, "");
                    Assert.Equal(new[] { "Completed!" }, h.Messages);
                    // The progress counter must reach 181 once the write has finished.
                    Assert.Equal(181, h.Get<int>("cntProgress"));
                }
                // A new harness starts from the defaults, so values that match the first harness
                // prove the radio stored them.
                using (Harness h = new Harness())
                {
                    h.Exchange("mbtnRead_Click", radio, "");
                    Assert.Equal(new[] { "Completed!" }, h.Messages);
                    Assert.True(h.Get<CheckBox>("chboxAPO").Checked);
                    Assert.True(h.Get<CheckBox>("chboxStartBeep").Checked);
                    Assert.Equal(4, h.Get<ComboBox>("cboxStep").SelectedIndex);
                    Assert.Equal(-20, h.Get<NumericUpDown>("numHighTemp").Value);
                    Assert.Equal(300, h.Get<NumericUpDown>("numCHA").Value);
                    Assert.Equal(30, h.Get<NumericUpDown>("numSecond").Value);
                    Assert.Equal("中文名", h.Get<TextBox>("txtName").Text);
                    Assert.Equal(channel, h.Texts("listChannel", 9).Skip(2));
                    Assert.Equal("150.12500", h.Row("listChannel", 1025).SubItems[2].Text);
                    // Row 1024 was never edited, so it must come back with its default frequency.
                    Assert.Equal("145.00000", h.Row("listChannel", 1024).SubItems[2].Text);
                    Assert.Equal("Zone-001", h.Row("listZone", 0).SubItems[2].Text);
                    Assert.Equal("064.0", h.Row("listFM", 0).SubItems[2].Text);
                }
            }
        }

        [Theory]
        [InlineData("4321")]
        [InlineData("707070")]
        public void WrongOldPasswordWritesNothing(string password)
        {
            using (Radio radio = new Radio(Radio.Blank("1234")))
            using (Harness h = new Harness())
            {
                // The image is saved before the write so the full comparison afterwards shows that
                // not a single byte changed.
                byte[] before = radio.Image();
                h.Exchange("mbtnWrite_Click", radio, password);
                Assert.Equal(new[] { "Password Error!" }, h.Messages);
                Assert.Equal(before, radio.Image());
            }
        }

        [Fact]
        public void NewPasswordReplacesTheRadios()
        {
            using (Radio radio = new Radio(Radio.Blank("1234")))
            using (Harness h = new Harness())
            {
                h.Get<CheckBox>("chboxNewPW").Checked = true;
                h.Get<TextBox>("txtNew").Text = "5555";
                h.Exchange("mbtnWrite_Click", radio, "1234");
                Assert.Equal(new[] { "Completed!" }, h.Messages);
                // The expected bytes are the four ASCII digits followed by eight 0xFF bytes, 12
                // bytes in all, starting at block 8 of the image.
                byte[] expected = Encoding.ASCII.GetBytes("5555").Concat(Enumerable.Repeat((byte)0xFF, 8)).ToArray();
                Assert.Equal(expected, radio.Image().Skip(8 * Radio.Block).Take(12));
            }
        }
    }
}
