/*
 * Edits the zone, FM preset, DTMF and timed-message lists through Harness, then runs RoundTrip to
 * check that each edit survives packing for a write and being shown again as after a read. It also
 * checks refusals and clearing: a duplicate or empty zone member is not added, a DTMF code
 * containing E is refused, and an emptied timed text blanks its row.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace DM550_NOLCD.Tests
{
    public class ListEditTests
    {
        /// <summary>
        /// Each list has its own editor key handler, so the handler's name is passed in.
        /// </summary>
        static void Enter(Harness h, string handler)
        {
            h.Call(handler, null, new KeyEventArgs(Keys.Enter));
        }

        // What the write gathers, shown again as after a read.
        static void RoundTrip(Harness h)
        {
            h.Call("SaveAllChannel");
            h.Call("PanelToData");
            h.Call("DataToPanel", true);
            // Harness records every message box, so any box raised during the round trip fails the
            // test.
            Assert.Empty(h.Messages);
        }

        /// <summary>
        /// Text of one member slot in the open zone's member list.
        /// </summary>
        static string Slot(Harness h, int slot)
        {
            return h.Row("ListZoneChecked", slot).SubItems[2].Text;
        }

        [Fact]
        public void ZoneNameAndMembersSurviveTheWrite()
        {
            using (Harness h = new Harness())
            {
                // Channel 3 (row 2) gets a frequency and no name; channel 5 (row 4) gets a
                // frequency and the name "Five".
                foreach (string[] channel in new[] { new[] { "2", "145", "" }, new[] { "4", "146", "Five" } })
                {
                    h.Click("listChannel", int.Parse(channel[0]));
                    h.Get<TextBox>("txtRxFreq").Text = channel[1];
                    h.Get<TextBox>("textCHName").Text = channel[2];
                    Enter(h, "ChannelEditor_KeyDown");
                }
                // Row 2 is zone 3.
                h.Click("listZone", 2);
                h.Get<TextBox>("textZoneName").Text = "Repeaters";
                Enter(h, "textZoneName_KeyDown");
                foreach (int channel in new[] { 4, 2, 0, 4 })    // channel 1 is empty, channel 5 is in already
                {
                    h.Row("ListZoneUnChecked", channel).Selected = true;
                    h.Call("btnZoneAdd_Click", null, EventArgs.Empty);
                }
                RoundTrip(h);
                h.Click("listZone", 2);
                Assert.Equal("Repeaters", h.Row("listZone", 2).SubItems[2].Text);
                // Members keep the order they were added in. A named member shows its number and
                // name, and an unnamed one shows its number and frequency. Only two of the four
                // adds took effect, so slot 3 stays empty.
                Assert.Equal(new[] { "5 Five", "3 145.00000", "" }, new[] { Slot(h, 0), Slot(h, 1), Slot(h, 2) });
                h.Row("ListZoneChecked", 0).Selected = true;
                // Removing slot 0 moves channel 3 up into slot 0 and leaves slot 1 empty.
                h.Call("btnZoneRemove_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "3 145.00000", "" }, new[] { Slot(h, 0), Slot(h, 1) });
            }
        }

        [Fact]
        public void FmPresetSurvivesTheWrite()
        {
            using (Harness h = new Harness())
            {
                h.Click("listFM", 1);
                // No Enter is pressed; the spin box values are expected to reach row 1 anyway.
                h.Get<NumericUpDown>("numFMFreq").Value = 101.7m;
                h.Get<NumericUpDown>("numSWFreq").Value = 9.65m;
                h.Get<NumericUpDown>("numMWFreq").Value = 990;
                h.Get<NumericUpDown>("numLWFreq").Value = 200;
                RoundTrip(h);
                ListViewItem row = h.Row("listFM", 1);
                // Each band keeps its own format: FM with one decimal, SW zero-padded to two
                // integer digits and three decimals, MW and LW as whole numbers.
                Assert.Equal(new[] { "101.7", "09.650", "990", "200" },
                    new[] { row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text, row.SubItems[5].Text });
                // Preset 1 was never clicked and still shows "064.0", so only row 1 took the
                // values.
                Assert.Equal("064.0", h.Row("listFM", 0).SubItems[2].Text);
            }
        }

        [Fact]
        public void DtmfCodeSurvivesTheWriteAndAStrangeCharacterIsRefused()
        {
            using (Harness h = new Harness())
            {
                h.Click("listDTMF", 0);
                // Digits, A, * and # are accepted.
                h.Get<TextBox>("txtDTMFCode").Text = "123A*#";
                Enter(h, "txtDTMFCode_KeyDown");
                h.Click("listDTMF", 0);
                // Row 0 is reopened with a code containing E. The refusal must leave "123A*#" in
                // place.
                h.Get<TextBox>("txtDTMFCode").Text = "12E";
                Enter(h, "txtDTMFCode_KeyDown");
                RoundTrip(h);
                Assert.Equal("123A*#", h.Row("listDTMF", 0).SubItems[3].Text);
                Assert.Equal("", h.Row("listDTMF", 1).SubItems[3].Text);
            }
        }

        [Fact]
        public void TimedMessageIsKeptAndAnEmptyTextClearsIt()
        {
            using (Harness h = new Harness())
            {
                h.Click("listTime", 4);
                // The fields 26, 3, 15, 8 and 30 are expected to show as "26/03/15 08:30", each
                // padded to two digits.
                h.Get<NumericUpDown>("numTYear").Value = 26;
                h.Get<NumericUpDown>("numTMonth").Value = 3;
                h.Get<NumericUpDown>("numTDay").Value = 15;
                h.Get<NumericUpDown>("numTHour").Value = 8;
                h.Get<NumericUpDown>("numTMin").Value = 30;
                h.Get<TextBox>("txtTime").Text = "早安 Morning";
                Enter(h, "TimeEditor_KeyDown");
                RoundTrip(h);
                Assert.Equal("26/03/15 08:30", h.Row("listTime", 4).SubItems[2].Text);
                Assert.Equal("早安 Morning", h.Row("listTime", 4).SubItems[3].Text);
                h.Click("listTime", 4);
                // Reopening the row loads the stored day back into the editor.
                Assert.Equal(15, h.Get<NumericUpDown>("numTDay").Value);
                // Emptying the text and pressing Enter clears the row, including its date column.
                h.Get<TextBox>("txtTime").Text = "";
                Enter(h, "TimeEditor_KeyDown");
                RoundTrip(h);
                Assert.Equal("", h.Row("listTime", 4).SubItems[2].Text);
            }
        }
    }
}
