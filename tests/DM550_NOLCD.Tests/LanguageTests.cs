/*
 * Checks that the language menu changes the texts of the editor lists and of channel rows. A
 * record saved under Simplified Chinese must read back with English texts once English is chosen.
 * A Harness created with null must find the stored choice. A last test checks the colour preview
 * label against the numeric colour value.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class LanguageTests
    {
        /// <summary>
        /// Calls the menu click handler with the chosen item as sender.
        /// </summary>
        static void Choose(Harness h, string item)
        {
            h.Call("mbtnLanguageItem_Click", h.Get<ToolStripMenuItem>(item), EventArgs.Empty);
        }

        [Fact]
        public void LanguageIsKeptAndAChannelReadsBackInAnother()
        {
            byte[] record;
            using (Harness h = new Harness())
            {
                Choose(h, "mbtnSimplified");
                // After the switch, the power list holds the first three entries of
                // MainForm.CH_POWER.
                Assert.Equal(MainForm.CH_POWER.Take(3), h.Get<ComboBox>("cboxPower").Items.Cast<string>());
                Assert.Equal("无", h.Get<ComboBox>("cboxRxSub").Items[0]);
                h.Click("listChannel", 0);
                h.Get<TextBox>("txtRxFreq").Text = "145";
                h.Get<ComboBox>("cboxPower").SelectedIndex = 1;
                h.Get<ComboBox>("cboxScan").SelectedIndex = 1;
                h.Call("ChannelEditor_KeyDown", null, new KeyEventArgs(Keys.Enter));
                Assert.Equal("中", h.Row("listChannel", 0).SubItems[6].Text);
                h.Call("SaveSingle", 0);
                record = h.Get<byte[]>("bufAll").Take(48).ToArray();
            }
            // Passing null keeps the language that the first form stored, so flgLanguage starts at
            // 0, the value expected for the Simplified choice.
            using (Harness h = new Harness(null))
            {
                Assert.Equal(0, h.Get<int>("flgLanguage"));
                Choose(h, "mbtnEnglish");
                record.CopyTo(h.Get<byte[]>("bufAll"), 0);
                h.Call("SetChInfo", 0);
                // Sub-items 6, 8 and 3 are power, scan and RX tone; power index 1 and scan index 1
                // read back as "Mid" and "Yes".
                Assert.Equal(new[] { "Mid", "Yes", "None" },
                    new[] { h.Row("listChannel", 0).SubItems[6].Text, h.Row("listChannel", 0).SubItems[8].Text, h.Row("listChannel", 0).SubItems[3].Text });
            }
        }

        [Fact]
        public void ColourPreviewFollowsTheNumber()
        {
            using (Harness h = new Harness())
            {
                // Setting the value alone must recolour the label: 0xF800 gives red 248 and blue
                // 0.
                h.Get<NumericUpDown>("numColor").Value = 0xF800;
                Assert.Equal(248, h.Get<Label>("labPromptText").BackColor.R);
                Assert.Equal(0, h.Get<Label>("labPromptText").BackColor.B);
            }
        }
    }
}
