/*
 * Connects the main form's editable list views and setting controls to the radio's byte images.
 * DataToPanel decodes bufCFG, bufFM, bufZone and the channel records in bufAll into rows and
 * controls. PanelToData writes the settings, DTMF codes, broadcast presets and zones back at the
 * same offsets and widths, so the two methods must change together. Clicking a row opens editors
 * that the Position methods lay over it; Enter, another click or a tab change stores their values
 * into the row, and HideControl hides and resets every editor. Tone texts are checked and
 * normalized by CheckSubaudio and SubaudioToList, and packed into or read from two bytes by
 * SaveSubaudio and SetSubaudio. Zone membership lives in bufZoneListRight as 256 zones of 200
 * channel slots, with 0xFFFF marking a free slot, and SetSelectList and ResetSelectedList display
 * it.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO.Ports;
using System.Resources;

namespace DM550_NOLCD
{
    public partial class MainForm : Form
    {
        //判断亚音代码是否合法
        public bool CheckSubaudio(string s)
        {
            // The no-tone word in any of the three languages is accepted before any character of
            // the text is examined.
            if (s == "无" || s == "無" || s == "None")
            {
                return true;
            }

            // Text not starting with 'D' is checked as a CTCSS frequency of 2 to 5 characters. The
            // length branches accept the shapes "67", "67.", "100", "67.5", "123." and "123.4". A
            // two-digit frequency must start with 6 to 9, and a three-digit one with 0 to 2.
            if (s[0] != 'D')
            {
                // A single character such as "7" is refused.
                if (s.Length < 2)
                {
                    return false;
                }
                if (s.Length == 2)
                {
                    // Two digits: "88" passes, but "55" fails because its first digit is below 6.
                    if ((s[0] < '6' || s[0] > '9') || (s[1] < '0' || s[1] > '9'))
                        return false;
                }
                if (s.Length == 3)
                {
                    // With the dot third, this is a two-digit frequency and its dot, as in "67.".
                    // Otherwise all three characters must be digits with the first from 0 to 2, so
                    // "100" passes and "300" fails.
                    if ((s[2] == '.') && ((s[0] < '6' || s[0] > '9') || (s[1] < '0' || s[1] > '9')))
                        return false;
                    if ((s[2] != '.') && ((s[0] < '0' || s[0] > '2') || (s[1] < '0' || s[1] > '9') || (s[2] < '0' || s[2] > '9')))
                        return false;
                }

                if (s.Length == 4)
                {
                    // At length 4 the dot must be third ("67.5") or fourth ("123.").
                    if ((s[2] != '.') && (s[3] != '.'))
                        return false;
                    // With the dot third, this is a two-digit frequency and one decimal: "67.5"
                    // passes and "57.5" fails.
                    if ((s[2] == '.') && ((s[0] < '6' || s[0] > '9') || (s[1] < '0' || s[1] > '9') || (s[3] < '0' || s[3] > '9')))
                        return false;
                    // With the dot fourth, this is a three-digit frequency and its dot: "123."
                    // passes and "323." fails.
                    if ((s[3] == '.') && ((s[0] < '0' || s[0] > '2') || (s[1] < '0' || s[1] > '9') || (s[2] < '0' || s[2] > '9')))
                        return false;
                }

                if (s.Length == 5)
                {
                    // Five characters must be three digits, a dot and one digit, as in "123.4" or
                    // "250.3".
                    if (s[3] != '.')
                        return false;
                    if ((s[0] < '0' || s[0] > '2') || (s[1] < '0' || s[1] > '9') || (s[2] < '0' || s[2] > '9') || (s[4] < '0' || s[4] > '9'))
                        return false;
                }

                // Anything longer, such as "123.45", is refused.
                if (s.Length > 5)
                {
                    return false;
                }
                return true;
            }
            else
            {
                // Only the first five characters of a DCS code are checked.
                if (s.Length < 5)
                {
                    // A DCS text shorter than 'D', three digits and a suffix, such as "D023", is
                    // refused.
                    return false;
                }
                // The three digits must be octal and the suffix must be N or I. "D023N" and
                // "D754I" pass; "D028N" fails on the 8, and "D023X" fails on the suffix.
                if (((s[4] != 'N') && (s[4] != 'I')) || (s[1] < '0' || s[1] > '7' || s[2] < '0' || s[2] > '7' || s[3] < '0' || s[3] > '7'))
                {
                    return false;
                }
            }
            return true;
        }

        //信道编辑控件位置控制
        public void PositionControl()
        {
            // The editor sits on the selected row: the row offset from the top visible row times
            // the 23-pixel row height, plus a header offset that is 4 pixels smaller on Windows
            // XP. With Channelno 10 and Topchannelno 7, y = 24 + 3 * 23 = 93.
            int row = Channelno - Topchannelno;
            int header = 0;

            // GetOS.OSName is a static field set once when GetOS is first used, so the header
            // offset stays the same for the whole run.
            switch (GetOS.OSName)
            {
                case "WindowsXP":
                    {
                        header = 20;
                        break;
                    }
                default:
                    {
                        header = 24;
                        break;
                    }

            }

            // Each left edge is the previous left plus its width (51 + 90 = 141, 141 + 60 = 201,
            // and so on), so these values must follow the list's column widths.
            txtRxFreq.SetBounds(51, header + row * 23, 90, 24);
            // Combo boxes get a height of 23, one less than the text boxes in the same row.
            cboxRxSub.SetBounds(141, header + row * 23, 60, 23);
            txtTxFreq.SetBounds(201, header + row * 23, 90, 24);
            cboxTxSub.SetBounds(291, header + row * 23, 60, 23);
            cboxPower.SetBounds(351, header + row * 23, 50, 23);
            cboxBand.SetBounds(401, header + row * 23, 50, 23);
            cboxScan.SetBounds(451, header + row * 23, 50, 23);
            cboxTXPriority.SetBounds(501, header + row * 23, 80, 23);
            cboxScramble.SetBounds(581, header + row * 23, 50, 23);
            cboxTailTone.SetBounds(631, header + row * 23, 50, 23);
            cboxTOT.SetBounds(681, header + row * 23, 50, 23);
            cboxCTDCSelet.SetBounds(731, header + row * 23, 80, 23);
            textMuteCode.SetBounds(811, header + row * 23, 110, 24);
            textCHName.SetBounds(921, header + row * 23, 112, 24);
            // The last editor ends at 1033 + 50 = 1083, which is the right edge of the edited
            // columns.
            cboxAMFM.SetBounds(1033, header + row * 23, 50, 23);
        }

        // The row whose editors are open, -1 when none.
        public int numEditCH = -1;

        // The channel editors of columns 6 to 13, in column order.
        private ComboBox[] ChannelBoxes
        {
            // A new array is built on each get, in subitem order from power at 6 to CT/DCS select
            // at 13. That is the layout SetChInfo writes, and the loops in listChannel_MouseClick
            // and SaveChannelEdit rely on it.
            get { return new[] { cboxPower, cboxBand, cboxScan, cboxTXPriority, cboxScramble, cboxTailTone, cboxTOT, cboxCTDCSelet }; }
        }

        //点击信道列表: commits the open edit, then opens the editors on the clicked row with its values
        private void listChannel_MouseClick(object sender, MouseEventArgs e)
        {
            // The pending edit is saved before HideControl runs. HideControl empties the editors'
            // texts and resets their selections, so in the other order the edit of the previously
            // open row would be lost.
            SaveChannelEdit();
            HideControl();
            // A click on empty space selects nothing: the previous edit is still saved, and the
            // editors stay hidden.
            if (listChannel.SelectedItems.Count == 0) return;
            // Channelno minus one is used as the row index, and numEditCH records the row that
            // SaveChannelEdit later writes back to.
            numEditCH = Channelno - 1;
            ListViewItem row = listChannel.Items[numEditCH];
            // Subitems 2 to 5 hold RX frequency, RX tone, TX frequency and TX tone, in the order
            // SetChInfo fills them.
            txtRxFreq.Text = row.SubItems[2].Text;
            cboxRxSub.Text = row.SubItems[3].Text;
            txtTxFreq.Text = row.SubItems[4].Text;
            cboxTxSub.Text = row.SubItems[5].Text;
            ComboBox[] boxes = ChannelBoxes;
            // Each of the eight boxes selects the item whose text equals the row's subitem.
            // FindStringExact returns -1 when nothing matches, and Math.Max turns that into item
            // 0, so an empty row opens with every box on its first item.
            for (int i = 0; i < boxes.Length; i++)
                boxes[i].SelectedIndex = Math.Max(0, boxes[i].FindStringExact(row.SubItems[6 + i].Text));
            // The power and scan words may be another language's, as SaveSingle allows.
            cboxPower.SelectedIndex = Math.Max(0, Array.IndexOf(CH_POWER, row.SubItems[6].Text)) % 3;
            // The same method with modulo 2 for scan: index 3 in CH_SCAN selects item 1.
            cboxScan.SelectedIndex = Math.Max(0, Array.IndexOf(CH_SCAN, row.SubItems[8].Text)) % 2;
            textMuteCode.Text = row.SubItems[14].Text;
            textCHName.Text = row.SubItems[15].Text;
            cboxAMFM.SelectedIndex = Math.Max(0, cboxAMFM.FindStringExact(row.SubItems[16].Text));
            // The editors are positioned before they are made visible, so they first appear over
            // the clicked row rather than at their previous place.
            PositionControl();
            ShowEditors(txtRxFreq, cboxRxSub, txtTxFreq, cboxTxSub, cboxPower, cboxBand, cboxScan, cboxTXPriority, cboxScramble,
                cboxTailTone, cboxTOT, cboxCTDCSelet, textMuteCode, textCHName, cboxAMFM);
        }

        /// <summary>
        /// Makes each given control visible; HideControl is the counterpart that hides them all.
        /// </summary>
        private static void ShowEditors(params Control[] editors)
        {
            foreach (Control c in editors) c.Visible = true;
        }

        /// <summary>
        /// Puts the editors' values into row numEditCH. A refused frequency or tone keeps the row's
        /// value; an emptied RX frequency empties the row; a first frequency on an empty row fills
        /// the rest of it. The VFO rows keep their names.
        /// </summary>
        public void SaveChannelEdit()
        {
            // With no row open there is nothing to save, and the zone lists are not refreshed
            // either.
            if (numEditCH < 0) return;
            ListViewItem row = listChannel.Items[numEditCH];
            // CheckFreq's result is compared with "" below to tell a refused frequency from an
            // accepted one. The accepted result is stored, not the typed text.
            string rx = CheckFreq(txtRxFreq.Text);
            // Emptying the RX box is how a channel is deleted: subitems 2 to 15 are blanked,
            // whatever the other editors hold.
            if (txtRxFreq.Text == "")
            {
                ClearCHRow(numEditCH);
            }
            else if (rx != "" || row.SubItems[2].Text != "")
            {
                // This branch runs when the RX text is accepted or the row already has a
                // frequency. A refused RX on an empty row therefore leaves the row empty and
                // stores no other field. A refused RX over a filled row keeps the old RX but still
                // stores everything else.
                if (rx != "") row.SubItems[2].Text = rx;
                string tx = CheckFreq(txtTxFreq.Text);
                // A refused or empty TX keeps the row's TX. If the row has no TX, the RX is
                // copied, so a new channel starts with TX equal to RX.
                if (tx != "") row.SubItems[4].Text = tx;
                else if (row.SubItems[4].Text == "") row.SubItems[4].Text = row.SubItems[2].Text;
                // EditedTone keeps the previous tone whenever the typed one fails CheckSubaudio.
                row.SubItems[3].Text = EditedTone(cboxRxSub.Text, row.SubItems[3].Text);
                row.SubItems[5].Text = EditedTone(cboxTxSub.Text, row.SubItems[5].Text);
                ComboBox[] boxes = ChannelBoxes;
                // Combo texts are stored as shown, so the row holds the current language's words;
                // listChannel_MouseClick finds them again by exact text.
                for (int i = 0; i < boxes.Length; i++) row.SubItems[6 + i].Text = boxes[i].Text;
                string code = "";
                // The mute code is normalized to 24 uppercase hex digits: each typed character
                // goes through HexValue and back to hex, and missing positions become '0'. "1a" is
                // stored as "1A" followed by 22 zeros, and characters past the 24th are dropped.
                for (int i = 0; i < 24; i++) code += HexValue(i < textMuteCode.Text.Length ? textMuteCode.Text[i] : '0').ToString("X");
                row.SubItems[14].Text = code;
                row.SubItems[15].Text = textCHName.Text;
                row.SubItems[16].Text = cboxAMFM.Text;
            }
            // Rows 1024 and above are the VFO rows: 1024 is named "VFO-A" and 1025 "VFO-B", even
            // when the row has just been cleared.
            if (numEditCH >= 1024) row.SubItems[15].Text = "VFO-" + (char)('A' + numEditCH - 1024);
            // numEditCH is reset before the refresh, so a second call saves nothing until another
            // row is opened.
            numEditCH = -1;
            // The zone lists show channel names or frequencies, so both are refreshed after every
            // save.
            SetSelectList();
            ResetSelectedList();
        }

        private string EditedTone(string tone, string old)
        {
            // A tone that passes CheckSubaudio is stored in display form, so a typed "67" is
            // stored as "67.0".
            if (tone != "" && CheckSubaudio(tone)) return SubaudioToList(tone);
            // A blank or refused tone keeps the old one. A row with no tone yet gets the no-tone
            // word from ALL_NONE for the current flgLanguage.
            return old == "" ? ALL_NONE[flgLanguage] : old;
        }

        private void ChannelEditor_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter commits; any other key is left to the editor.
            if (e.KeyCode != Keys.Enter) return;
            // Saved before hiding, for the same reason as in listChannel_MouseClick.
            SaveChannelEdit();
            HideControl();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing tabs commits the open channel edit and hides every editor, so no editor is
            // left over another tab's list.
            SaveChannelEdit();
            HideControl();
        }

        /// <summary>
        /// Places the zone name editor over the selected zone row. For example, with ListZoneno 5
        /// and TopListZoneno 3, the editor sits at y = 49 + 2 * 23 = 95 on systems other than
        /// Windows XP.
        /// </summary>
        public void PositionZoneControl()
        {
            // The same row arithmetic as PositionControl, with this list's own header offset.
            int row = ListZoneno - TopListZoneno;
            int header = 0;

            switch (GetOS.OSName)
            {
                case "WindowsXP":
                    {
                        header = 45;
                        break;
                    }
                default:
                    {
                        header = 49;
                        break;
                    }

            }
            // A left edge of 96 and width of 161 put the editor's right edge at 257.
            textZoneName.SetBounds(96, header + row * 23, 161, 24);
        }

        /// <summary>
        /// Places the four preset editors side by side over the selected broadcast row, 120 pixels
        /// apart from x = 131, with a header of 50, or 46 on Windows XP.
        /// </summary>
        public void PositionFMControl()
        {
            int row = ListFMCHno - TopListFMCHno;
            int header = 0;

            switch (GetOS.OSName)
            {
                case "WindowsXP":
                    {
                        header = 46;
                        break;
                    }
                default: 
                    {
                        header = 50;
                        break;
                    }

            }
            // With ListFMCHno 4 and TopListFMCHno 1, the row offset is 3, so y = 50 + 69 = 119.
            numFMFreq.SetBounds(131, header + row * 23, 120, 23);
            numSWFreq.SetBounds(251, header + row * 23, 120, 23);
            numMWFreq.SetBounds(371, header + row * 23, 120, 23);
            numLWFreq.SetBounds(491, header + row * 23, 120, 23);
        }

        /// <summary>
        /// Places the DTMF code editor over the selected DTMF row, with a header of 48, or 44 on
        /// Windows XP.
        /// </summary>
        public void PositionDTMFControl()
        {
            int row = ListDTMFno - TopListDTMFno;
            int header = 0;

            switch (GetOS.OSName)
            {
                case "WindowsXP":
                    {
                        header = 44;
                        break;
                    }
                default:
                    {
                        header = 48;
                        break;
                    }

            }
            // Only the code column, subitem 3, is edited; it starts at x = 286.
            txtDTMFCode.SetBounds(286, header + row * 23, 339, 24);
        }

        /// <summary>
        /// Places the five time fields and the message text editor over the selected timed-message
        /// row, with a header of 44, or 40 on Windows XP.
        /// </summary>
        public void PositionTimeControl()
        {
            int row = ListTimeno - TopListTimeno;
            int header = 0;

            switch (GetOS.OSName)
            {
                case "WindowsXP":
                    {
                        header = 40;
                        break;
                    }
                default:
                    {
                        header = 44;
                        break;
                    }

            }

            // The number boxes start 35 pixels apart but are 40 wide, so each one overlaps the
            // next by 5 pixels.
            numTYear.SetBounds(55, header + row * 23, 40, 23);
            numTMonth.SetBounds(90, header + row * 23, 40, 23);
            numTDay.SetBounds(125, header + row * 23, 40, 23);
            numTHour.SetBounds(160, header + row * 23, 40, 23);
            numTMin.SetBounds(195, header + row * 23, 40, 23);
            txtTime.SetBounds(231, header + row * 23, 262, 24);
        }

        // The FM, DTMF and timed-message rows whose editors are open, -1 when none.
        public int numEditFM = -1;
        public int numEditDTMF = -1;
        public int numEditTime = -1;

        //区域列表: selects the zone, shows its members and opens the name editor over it
        private void listZone_MouseClick(object sender, MouseEventArgs e)
        {
            HideControl();
            if (listZone.SelectedItems.Count == 0) return;
            // numSelectZoneList is the zone that ResetSelectedList, btnZoneAdd_Click and
            // btnZoneRemove_Click act on, so clicking a zone also switches the member list shown.
            numSelectZoneList = ListZoneno - 1;
            // The editor starts with the zone's current name from subitem 2.
            textZoneName.Text = listZone.Items[numSelectZoneList].SubItems[2].Text;
            PositionZoneControl();
            textZoneName.Visible = true;
            ResetSelectedList();
        }

        private void textZoneName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // Enter writes the name into the list row only; PanelToData later copies it into
            // bufZone at offset 4 of the zone's 512 bytes. The editor closes whether or not the
            // name changed.
            listZone.Items[numSelectZoneList].SubItems[2].Text = textZoneName.Text;
            textZoneName.Visible = false;
        }

        private void ListZoneUnChecked_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When a channel is selected, numSelectZoneCH becomes its zero-based index, which is
            // the channel btnZoneAdd_Click adds. With nothing selected, the old value stays.
            if (ListZoneUnChecked.SelectedItems.Count > 0) numSelectZoneCH = ListSelectZoneCHno - 1;
        }

        private void ListZoneChecked_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same for the member list: numSelectedZoneCH is the slot that btnZoneRemove_Click
            // frees.
            if (ListZoneChecked.SelectedItems.Count > 0) numSelectedZoneCH = ListSelectedZoneCHno - 1;
        }

        /// <summary>
        /// Puts channel numSelectZoneCH into the zone's first free slot, unless it has no frequency,
        /// is in the zone already, or the zone is full.
        /// </summary>
        private void btnZoneAdd_Click(object sender, EventArgs e)
        {
            // A channel with a blank RX frequency is unused, so it is never added to a zone.
            if (listChannel.Items[numSelectZoneCH].SubItems[2].Text == "") return;
            // The whole zone is searched for the channel first, so a duplicate is refused even
            // when a free slot comes before the existing entry.
            for (int j = 0; j < 200; j++)
                if (bufZoneListRight[numSelectZoneList, j] == numSelectZoneCH) return;
            for (int j = 0; j < 200; j++)
            {
                // If no slot holds 0xFFFF, the loop ends without placing the channel and the zone
                // stays as it was.
                if (bufZoneListRight[numSelectZoneList, j] == 0xffff)
                {
                    bufZoneListRight[numSelectZoneList, j] = numSelectZoneCH;
                    break;
                }
            }
            // Refreshes the member list so the new entry appears as its one-based number and name.
            ResetSelectedList();
        }

        // Frees slot numSelectedZoneCH and moves the later members up.
        private void btnZoneRemove_Click(object sender, EventArgs e)
        {
            // Later slots move up by one, so members stay packed at the front in their order. With
            // slots 5, 9, 12, free and numSelectedZoneCH 1, the result is 5, 12, free, free.
            for (int j = numSelectedZoneCH; j < 199; j++)
                bufZoneListRight[numSelectZoneList, j] = bufZoneListRight[numSelectZoneList, j + 1];
            // The last slot has no successor to copy from, so it is freed explicitly.
            bufZoneListRight[numSelectZoneList, 199] = 0xffff;
            ResetSelectedList();
        }

        //收音机列表
        private void listFM_MouseClick(object sender, MouseEventArgs e)
        {
            // HideControl closes any open editor. numEditFM is then set to -1, so the value loads
            // below cannot be written into any row.
            HideControl();
            numEditFM = -1;
            if (listFM.SelectedItems.Count == 0) return;
            ListViewItem row = listFM.Items[ListFMCHno - 1];
            // While numEditFM is -1, FMEditor_ValueChanged returns at once, so loading these
            // values does not rewrite a row. The texts are in DataToPanel's formats, so "064.0"
            // parses as 64.0.
            numFMFreq.Value = decimal.Parse(row.SubItems[2].Text);
            numSWFreq.Value = decimal.Parse(row.SubItems[3].Text);
            numMWFreq.Value = decimal.Parse(row.SubItems[4].Text);
            numLWFreq.Value = decimal.Parse(row.SubItems[5].Text);
            // numEditFM is set only after all four boxes hold this row's values, so the first real
            // change writes a consistent set of texts.
            numEditFM = ListFMCHno - 1;
            PositionFMControl();
            ShowEditors(numFMFreq, numSWFreq, numMWFreq, numLWFreq);
        }

        // Sets the row's texts in the format DataToPanel writes.
        private void FMEditor_ValueChanged(object sender, EventArgs e)
        {
            // Either no row is open, or listChannel_MouseClick-style loading in listFM_MouseClick
            // is filling the boxes.
            if (numEditFM < 0) return;
            // All four columns are rewritten on any change: FM 98.5 becomes "098.5", SW 6.1
            // becomes "06.100", and MW and LW are cut to whole numbers.
            listFM.Items[numEditFM].SubItems[2].Text = numFMFreq.Value.ToString("000.0");
            listFM.Items[numEditFM].SubItems[3].Text = numSWFreq.Value.ToString("00.000");
            listFM.Items[numEditFM].SubItems[4].Text = ((int)numMWFreq.Value).ToString();
            listFM.Items[numEditFM].SubItems[5].Text = ((int)numLWFreq.Value).ToString();
        }

        //DTMF列表
        private void listDTMF_MouseClick(object sender, MouseEventArgs e)
        {
            HideControl();
            if (listDTMF.SelectedItems.Count == 0) return;
            numEditDTMF = ListDTMFno - 1;
            // The editor opens with the row's code from subitem 3; txtDTMFCode_KeyDown writes it
            // back.
            txtDTMFCode.Text = listDTMF.Items[numEditDTMF].SubItems[3].Text;
            PositionDTMFControl();
            txtDTMFCode.Visible = true;
        }

        // A code of 0-9, A-D, * and # is stored; any other character refuses it.
        private void txtDTMFCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            // All is true for an empty text, so an empty code is stored and blanks the row. A
            // lowercase letter such as "a" refuses the whole code, and the row then stays as it
            // was.
            if (txtDTMFCode.Text.All(c => "0123456789ABCD*#".IndexOf(c) >= 0))
                listDTMF.Items[numEditDTMF].SubItems[3].Text = txtDTMFCode.Text;
            // The editor closes whether or not the code was stored.
            txtDTMFCode.Visible = false;
        }

        //时间方案列表
        private void listTime_MouseClick(object sender, MouseEventArgs e)
        {
            HideControl();
            if (listTime.SelectedItems.Count == 0) return;
            numEditTime = ListTimeno - 1;
            // The time text holds two-digit fields separated by one character each, in the form
            // TimeEditor_KeyDown writes.
            string time = listTime.Items[numEditTime].SubItems[2].Text;
            // For an empty row the number boxes keep their previous values, because HideControl
            // does not reset them.
            if (time != "")
            {
                NumericUpDown[] nums = { numTYear, numTMonth, numTDay, numTHour, numTMin };
                // Substring(i * 3, 2) takes the pairs at positions 0, 3, 6, 9 and 12, which are
                // year, month, day, hour and minute in that order.
                for (int i = 0; i < 5; i++) nums[i].Value = Convert.ToInt32(time.Substring(i * 3, 2));
            }
            txtTime.Text = listTime.Items[numEditTime].SubItems[3].Text;
            PositionTimeControl();
            ShowEditors(numTYear, numTMonth, numTDay, numTHour, numTMin, txtTime);
        }

        // Enter stores the time and text into the row and its record; an empty text clears both.
        private void TimeEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) return;
            if (txtTime.Text == "")
            {
                ClearSingleTimeWorkList(numEditTime);
                ClearSingleTimeWork(numEditTime);
            }
            else
            {
                // Each field is written with two digits, so a month of 3 becomes "03". This keeps
                // every field at the position listTime_MouseClick reads it from.
                listTime.Items[numEditTime].SubItems[2].Text = numTYear.Value.ToString("00") + "/" + numTMonth.Value.ToString("00") + "/"
                    + numTDay.Value.ToString("00") + " " + numTHour.Value.ToString("00") + ":" + numTMin.Value.ToString("00");
                listTime.Items[numEditTime].SubItems[3].Text = txtTime.Text;
                // The record is saved only after both subitems hold the new values.
                SaveSingleTime(numEditTime);
            }
            // HideControl closes the editors and empties txtTime; the number boxes keep their
            // values.
            HideControl();
        }

        //亚音转换成显示格式
        public string SubaudioToList(string s)
        {
            // DCS codes such as "D023N" are shown exactly as typed.
            if (s[0] == 'D')
            {
                return s;
            }

            // The remaining cases pad a frequency to one decimal: "67" becomes "67.0" and "100"
            // becomes "100.0".
            if (s.Length == 2)
            {
                return s + ".0";
            }
            // With three characters, a trailing dot gets a "0" ("67." becomes "67.0"), while three
            // digits get ".0".
            if (s.Length == 3)
            {
                if (s[2] == '.')
                {
                    return s + "0";
                }
                return s + ".0";
            }
            // With four characters, "123." becomes "123.0", and "67.5" is returned unchanged, as
            // is any five-character text such as "123.4".
            if (s.Length == 4)
            {
                if (s[3] == '.')        //xxx.       s[3] == '.'
                {
                    return s + "0";         //xxx.0
                }

                return s;
            }
            return s;
        }

        //把亚音存成数据格式
        public int SaveSubaudio(string Subaudio,bool encodeflag)
        {
            // 0 is the result of any failure, and SetSubaudio shows it as no tone.
            int subaudio = 0;
            try
            {
                if (Subaudio[0] != 'D')     //判断是亚音 连续亚音
                {
                    // A CTCSS tone is stored in tenths of a hertz with the dot removed: "67.0"
                    // becomes 670 = 0x29E, stored as 0x129E. The high nibble marks the kind: 0x1
                    // tone, 0x2 normal DCS, 0x3 inverted DCS. SetSubaudio reads the same layout
                    // back.
                    subaudio = Convert.ToInt32(Subaudio.Replace(".", ""));
                    // The mask keeps 12 bits, so the number cannot reach the kind nibble set next.
                    // "250.3" gives 2503 = 0x9C7, stored as 0x19C7.
                    subaudio &= 0x0fff;
                    subaudio |= 0x1000;
                }
                else
                {
                    // A DCS code is 'D', three octal digits and N or I, and the digits pack as
                    // base 8 into at most 9 bits. "D023N" gives 0*64 + 2*8 + 3 = 19 = 0x013,
                    // stored as 0x2013; "D023I" gives 0x3013.
                    subaudio = (((byte)Subaudio[1] - 48) << 6) + (((byte)Subaudio[2] - 48) << 3) + ((byte)Subaudio[3] - 48);
                    // A DCS value fits in 9 bits, so for octal digits this mask changes nothing.
                    subaudio &= 0x0fff;
                    // Any suffix other than 'I' is stored as normal DCS.
                    if (Subaudio[4] == 'I')
                        subaudio |= 0x3000;
                    else
                        subaudio |= 0x2000;
                }
            }
            catch (Exception)
            {
                // Any failed parse or index gives 0, which SetSubaudio shows as no tone.
                subaudio = 0;
            }
            return subaudio;
        }

        // Index: the 9-bit value that SaveSubaudio packs from a DCS code's three octal digits; entry:
        // "D" and those digits, so DCS_NO[19] is "D023".
        public static readonly string[] DCS_NO = Enumerable.Range(0, 512).Select(i => "D" + Convert.ToString(i, 8).PadLeft(3, '0')).ToArray();

        //把读取数据转换成亚音代码或亚音频率
        public string SetSubaudio(byte[] Subaudio)
        {
            // Returns the display text for a two-byte tone field. Any kind nibble other than 1, 2
            // or 3, including the 0 that a failed SaveSubaudio gives, shows the no-tone word.
            string s = "";
            int subaudio = 0;
            // Subaudio[0] holds the kind in its high nibble and the top 4 bits of a 12-bit value
            // in its low nibble; Subaudio[1] holds the low 8 bits. {0x12, 0x9E} gives 0x29E = 670
            // and shows "67.0".
            subaudio = Subaudio[0] & 0x0f;
            subaudio = subaudio << 8;
            subaudio = subaudio + Subaudio[1];
            if ((Subaudio[0] & 0xf0) == 0x10)
            {
                // Tenths are split off by division: 1035 shows as "103.5" and 885 as "88.5".
                s = (subaudio / 10).ToString() + "." + (subaudio % 10).ToString();
            }

            else if ((Subaudio[0] & 0xf0) == 0x20)
            {
                // For DCS the 12-bit value is used as an index into DCS_NO, not shown as a number.
                s = (DCS_NO[subaudio] + "N");
            }

            else if ((Subaudio[0] & 0xf0) == 0x30)
            {
                s = (DCS_NO[subaudio] + "I");
            }

            else
            {
                // flgLanguage 0 and 1 give the two Chinese forms, and any other value gives the
                // English word; CheckSubaudio accepts all three.
                if (flgLanguage == 0)
                    s = "无";
                else if (flgLanguage == 1)
                    s = "無";
                else
                    s = "None";
            }

            return s;
        }

        //信道参数数据转换成显示到列表信道
        public void SetChInfo(int chno)
        {
            // Fills row chno of listChannel from record chno of bufAll, with all offsets relative
            // to chno * 48, so channel 2's record starts at byte 96.
            int temp = 0;
            byte[] subaudio = new byte[2];
            // Each channel is a 48-byte record, and byte 2 equal to 0x01 marks it as in use. Any
            // other value blanks the row.
            if (bufAll[chno * 48 + 2] != 0x01)
            {
                // An unused record only blanks subitems 2 to 15, so the AM/FM column keeps its
                // previous text.
                ClearCHRow(chno);
            }
            else
            {
                //Rx Freq
                temp = bufAll[chno * 48 + 9];
                // The RX frequency is four little-endian bytes at 6 to 9, assembled from the
                // highest byte down.
                temp = temp << 8;
                temp = temp + bufAll[chno * 48 + 8];
                temp = temp << 8;
                temp = temp + bufAll[chno * 48 + 7];
                temp = temp << 8;
                temp = temp + bufAll[chno * 48 + 6];
                // The integer part, a dot, then the remainder padded to five digits: 43925000
                // shows as "439.25000" and 14500500 as "145.00500".
                listChannel.Items[chno].SubItems[2].Text = (temp / 100000).ToString() + "." + (temp % 100000).ToString("00000");
                //Tx Freq
                temp = bufAll[chno * 48 + 13];
                // The TX frequency has the same layout at bytes 10 to 13.
                temp = temp << 8;
                temp = temp + bufAll[chno * 48 + 12];
                temp = temp << 8;
                temp = temp + bufAll[chno * 48 + 11];
                temp = temp << 8;
                temp = temp + bufAll[chno * 48 + 10];
                listChannel.Items[chno].SubItems[4].Text = (temp / 100000).ToString() + "." + (temp % 100000).ToString("00000");
                //Rx CTCSS/DQS
                subaudio[0] = bufAll[chno * 48 + 5];
                // The tone is stored low byte first at 4 and high byte at 5, but SetSubaudio
                // expects the high byte first, so byte 5 goes into element 0.
                subaudio[1] = bufAll[chno * 48 + 4];
                listChannel.Items[chno].SubItems[3].Text = SetSubaudio(subaudio);
                //Tx CTCSS/DQS
                subaudio[0] = bufAll[chno * 48 + 15];
                // The TX tone uses bytes 14 and 15 in the same order.
                subaudio[1] = bufAll[chno * 48 + 14];
                listChannel.Items[chno].SubItems[5].Text = SetSubaudio(subaudio);
                //Power
                temp = bufAll[chno * 48 + 16];
                // Each field byte is used directly as an item index, so the item order of every
                // combo box must match the radio's encoding, and a value past the last item
                // throws.
                listChannel.Items[chno].SubItems[6].Text = cboxPower.Items[temp].ToString();
                //Bandwidth
                listChannel.Items[chno].SubItems[7].Text = cboxBand.Items[bufAll[chno * 48 + 3]].ToString();
                //SCAN
                temp = (bufAll[chno * 48 + 19] >> 7) & 0x01;
                // Byte 19 packs three fields: bit 7 is scan, bits 4 to 6 tail tone, and bits 0 to
                // 3 scramble. A byte of 0xA3 gives scan 1, tail tone 2 and scramble 3. Byte 18
                // likewise holds TOT in bits 0 to 4 and the CTCSS/DCS select in bits 5 to 7.
                listChannel.Items[chno].SubItems[8].Text = cboxScan.Items[temp].ToString();
                //TX PRIOR
                listChannel.Items[chno].SubItems[9].Text = cboxTXPriority.Items[bufAll[chno * 48 + 17]].ToString();
                //Scramble
                listChannel.Items[chno].SubItems[10].Text = cboxScramble.Items[bufAll[chno * 48 + 19] & 0x0f].ToString();
                //Tail Tone
                listChannel.Items[chno].SubItems[11].Text = cboxTailTone.Items[(bufAll[chno * 48 + 19] >> 4) & 0x07].ToString();
                //TOT  
                listChannel.Items[chno].SubItems[12].Text = cboxTOT.Items[bufAll[chno * 48 + 18] & 0x1f].ToString();
                //CTCSS/DCS Select
                listChannel.Items[chno].SubItems[13].Text = cboxCTDCSelet.Items[(bufAll[chno * 48 + 18] >> 5) & 0x07].ToString();
                //Mute Code
                String strmutecode = "";
                // The mute code is three little-endian 32-bit words at offsets 20 to 31. Each
                // becomes 8 hex digits, giving 24 characters; a word with its top bit set still
                // formats as 8 digits.
                temp = bufAll[chno * 48 + 23];
                // Each word is assembled from its highest byte down, so bytes 20 to 23 holding
                // 0x78, 0x56, 0x34 and 0x12 give "12345678".
                temp = temp << 8;
                temp += bufAll[chno * 48 + 22];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 21];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 20];
                strmutecode = temp.ToString("X8");
                temp = bufAll[chno * 48 + 27];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 26];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 25];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 24];
                strmutecode += temp.ToString("X8");
                temp = bufAll[chno * 48 + 31];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 30];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 29];
                temp = temp << 8;
                temp += bufAll[chno * 48 + 28];
                strmutecode += temp.ToString("X8");
                listChannel.Items[chno].SubItems[14].Text = strmutecode;
                //CH Name GBK转utf8显示
                byte[] b0 = CopyArrayToString(bufAll, chno * 48 + 32, 16);
                b0 = System.Text.Encoding.Convert(gbk, utf8, b0);
                string sChannelName = utf8.GetString(b0);
                // Padding NUL characters are removed, so a name shorter than 16 bytes shows
                // without them.
                sChannelName = sChannelName.Replace("\0", "");
                listChannel.Items[chno].SubItems[15].Text = sChannelName;
                // Byte 0 selects AM or FM, and any value above 1 falls back to the first item.
                if (bufAll[chno * 48] > 1)
                    temp = 0;
                else
                    temp = bufAll[chno * 48];
                listChannel.Items[chno].SubItems[16].Text = cboxAMFM.Items[temp].ToString();
            }
            // Both zone lists are refreshed for each channel, so a changed name appears in the
            // zone views at once.
            SetSelectList();
            ResetSelectedList();
        }

        /// <summary>
        /// Shows each channel in ListZoneUnChecked by its name or, without one, its RX frequency.
        /// Only texts that change are set, so that SetChInfo can call it for every channel.
        /// </summary>
        public void SetSelectList()
        {
            // Only the 1024 regular channels are listed; the VFO rows from 1024 up never appear in
            // the zone lists.
            for (int i = 0; i < 1024; i++)
            {
                string s = listChannel.Items[i].SubItems[15].Text;
                // A row without a name shows its RX frequency, and an unused row shows blank.
                if (s == "") s = listChannel.Items[i].SubItems[2].Text;
                if (ListZoneUnChecked.Items[i].SubItems[2].Text != s) ListZoneUnChecked.Items[i].SubItems[2].Text = s;
            }
        }

        /// <summary>
        /// Shows the 200 slots of zone numSelectZoneList in ListZoneChecked: "12 name" for a member,
        /// blank for a free slot.
        /// </summary>
        public void ResetSelectedList()
        {
            for (int j = 0; j < 200; j++)
            {
                // A slot value below 1024 is a channel index and is shown one-based: 11 appears as
                // "12" followed by that channel's text from ListZoneUnChecked. This is why
                // SetSelectList runs first wherever both are called.
                int ch = bufZoneListRight[numSelectZoneList, j];
                string s = ch < 1024 ? (ch + 1).ToString() + " " + ListZoneUnChecked.Items[ch].SubItems[2].Text : "";
                // Only changed texts are written, as in SetSelectList.
                if (ListZoneChecked.Items[j].SubItems[2].Text != s) ListZoneChecked.Items[j].SubItems[2].Text = s;
            }
        }

        //所有有效控件隐藏并清空数据
        public void HideControl()
        {
            //信道控件
            txtRxFreq.Visible = false;
            // Every channel editor is hidden and reset, with texts set to "" and combo boxes to
            // item 0, but numEditCH is left unchanged. This is why listChannel_MouseClick,
            // ChannelEditor_KeyDown and tabControl1_SelectedIndexChanged call SaveChannelEdit
            // before HideControl.
            txtRxFreq.Text = "";
            cboxRxSub.Visible = false;
            cboxRxSub.SelectedIndex = 0;
            txtTxFreq.Visible = false;
            txtTxFreq.Text = "";
            cboxTxSub.Visible = false;
            cboxTxSub.SelectedIndex = 0;
            cboxPower.Visible = false;
            cboxPower.SelectedIndex = 0;
            cboxBand.Visible = false;
            cboxBand.SelectedIndex = 0;
            cboxScan.Visible = false;
            cboxScan.SelectedIndex = 0;
            cboxTXPriority.Visible = false;
            cboxTXPriority.SelectedIndex = 0;
            cboxScramble.Visible = false;
            cboxScramble.SelectedIndex = 0;
            cboxTailTone.Visible = false;
            cboxTailTone.SelectedIndex = 0;
            cboxTOT.Visible = false;
            cboxTOT.SelectedIndex = 0;
            cboxCTDCSelet.Visible = false;
            cboxCTDCSelet.SelectedIndex = 0;
            textMuteCode.Visible = false;
            textMuteCode.Text = "";
            textCHName.Visible = false;
            textCHName.Text = "";
            cboxAMFM.Visible = false;
            cboxAMFM.SelectedIndex = 0;

            //区域控件
            textZoneName.Visible = false;
            // The zone name, DTMF code and time text editors are emptied as well as hidden.
            textZoneName.Text = "";

            //DTMF控件
            txtDTMFCode.Visible = false;
            txtDTMFCode.Text = "";

            //收音机控件
            numFMFreq.Visible = false;
            // The broadcast and time number boxes are only hidden and keep their values until the
            // next row is loaded.
            numSWFreq.Visible = false;
            numMWFreq.Visible = false;
            numLWFreq.Visible = false;

            //时间方案控件
            numTYear.Visible = false;
            numTMonth.Visible = false;
            numTDay.Visible = false;
            numTHour.Visible = false;
            numTMin.Visible = false;
            txtTime.Visible = false;
            txtTime.Text = "";
        }

        /// <summary>
        /// Blanks the list row only; the channel record is not changed here, and DataToPanel pairs
        /// this call with ClearSingleCH.
        /// </summary>
        public void ClearCHRow(int channo)
        {
            // Clears subitems 2 to 15; subitem 16, the AM/FM column, is not touched.
            for (int i = 2; i < 16; i++)
                listChannel.Items[channo].SubItems[i].Text = "";
        }

        public void InitZoneList()
        {
            // Marks all 256 zones x 200 slots as empty with 0xFFFF, then selects the first row of
            // each of the three zone lists.
            for (int i = 0; i < 256; i++)
            {
                for (int j = 0; j < 200; j++)
                    bufZoneListRight[i, j] = 0xffff;
            }
            listZone.SelectedIndices.Clear();
            listZone.SelectedIndices.Add(0);
            // Setting numSelectZoneList to 0 makes the first zone the one that ResetSelectedList
            // shows and the zone buttons edit.
            numSelectZoneList = 0;
            listZone.Items[numSelectZoneList].EnsureVisible();
            ListZoneChecked.SelectedIndices.Clear();
            ListZoneChecked.SelectedIndices.Add(0);
            numSelectedZoneCH = 0;
            ListZoneChecked.Items[numSelectedZoneCH].EnsureVisible();
            ListZoneUnChecked.SelectedIndices.Clear();
            ListZoneUnChecked.SelectedIndices.Add(0);
            numSelectZoneCH = 0;
            ListZoneUnChecked.Items[numSelectZoneCH].EnsureVisible();
        }

        //读取所有数据到显示界面
        public void DataToPanel(bool flag)
        {
            // A flag of true decodes the images already in bufCFG, bufFM, bufAll and bufZone;
            // false loads default contents first. Settings are decoded from the local copies
            // bufcfg and bufFm, so in the default branch bufCFG and bufFM receive the defaults
            // only when PanelToData later writes the controls back.
            byte[] bufcfg = new byte[4096];
            byte[] bufFm = new byte[1024];
            int temp = 0;

            // Runs first so the zone slots and list selections start from a known state before the
            // zone image is decoded.
            InitZoneList();

            if (flag)
            {
                // Only the first 4096 bytes of bufCFG are copied.
                for (int i = 0; i < 4096; i++)
                    bufcfg[i] = bufCFG[i];

                // 265 bytes covers the mode bytes and four 32-entry tables of 16-bit presets: 9 +
                // 4 * 64 = 265.
                for (int i = 0; i < 265; i++)
                    bufFm[i] = bufFM[i];

                // Timed messages are shown first, then channels, then zone names, each from its
                // own image.
                for (int i = 0; i < 128; i++)
                    SetTimeWorkInfo(i);
                for (int i = 0; i < 1024; i++)
                    SetChInfo(i);
                for (int i = 0; i < 256; i++)
                {
                    // Zone i's name is 16 bytes at i * 512 + 4, converted from GBK like the
                    // channel names, so zone 2's name starts at byte 1028.
                    byte[] b0 = CopyArrayToString(bufZone, i * 512 + 4,16);
                    b0 = System.Text.Encoding.Convert(gbk, utf8, b0);
                    string s = utf8.GetString(b0);
                    s = s.Replace("\0", "");
                    listZone.Items[i].SubItems[2].Text = s;
                }
            }
            else
            {
                // Filling the zone image with 0xFF makes every zone channel slot decode to 0xFFFF
                // below, the same value InitZoneList uses for an empty slot.
                for (int i = 0; i < bufZone.Length; i++)
                    bufZone[i] = 0xff;
                for (int i = 0; i < bufClear.Length; i++)
                    bufClear[i] = 0xff;
                // The 96 VFO bytes at 1024 in bufCFG are replaced before the SetVFOChInfo calls
                // below run.
                for (int i = 0; i < 96; i++)
                    bufCFG[1024 + i] = bufVFOInit[i];

                // Only bufCFGInit.Length bytes are copied; the rest of the 4096-byte local copy
                // stays zero.
                for (int i = 0; i < bufCFGInit.Length; i++)
                    bufcfg[i] = bufCFGInit[i];

                for (int i = 0; i < bufFMInit.Length; i++)
                    bufFm[i] = bufFMInit[i];

                // In the default branch every timed-message and channel row is cleared together
                // with its record, so the channel list starts empty.
                for (int i = 0; i < 128; i++)
                {
                    ClearSingleTimeWorkList(i);
                    ClearSingleTimeWork(i);
                }
                for (int i = 0; i < 1024; i++)
                {
                    ClearCHRow(i);
                    ClearSingleCH(i);
                }
                for (int i = 0; i < 256; i++)
                {
                    // Default zone names are numbered from one with three digits, "Zone-001" to
                    // "Zone-256".
                    listZone.Items[i].SubItems[2].Text = ("Zone-" + (i + 1).ToString("000"));
                }
            }

            SetVFOChInfo(0);
            SetVFOChInfo(1);

            // Each zone is 512 bytes: a 16-byte name at offset 4, then 200 little-endian 16-bit
            // channel entries from offset 20 to 419.
            for (int i = 0; i < 256; i++)
            {
                for (int j = 0; j < 200; j++)
                {
                    // Each slot is little-endian: bytes 0x0B and 0x00 give channel 11, shown as
                    // "12", and 0xFF 0xFF gives 0xFFFF, a free slot.
                    bufZoneListRight[i, j] = bufZone[i * 512 + 20 + j * 2+1];
                    bufZoneListRight[i, j] <<= 8;
                    bufZoneListRight[i, j] += bufZone[i * 512 + 20 + j * 2];
                }
            }
            // The zone lists are refreshed again because the slots were replaced after the last
            // SetChInfo call.
            SetSelectList();
            ResetSelectedList();

            // The first value that is out of range for its control throws, and every field after
            // it keeps its previous value; one message is shown for the whole block.
            try
            {
                //读取系统基本设置数据
                if (bufcfg[16] == 0)
                    chboxStartPIC.CheckState = CheckState.Unchecked;
                else
                    chboxStartPIC.CheckState = CheckState.Checked;

                cboxTProtect.SelectedIndex = bufcfg[17];

                if (bufcfg[19] == 0)
                    chboxStartBeep.CheckState = CheckState.Unchecked;
                else
                    chboxStartBeep.CheckState = CheckState.Checked;

                if (bufcfg[20] == 0)
                    chboxStartupLab.CheckState = CheckState.Unchecked;
                else
                    chboxStartupLab.CheckState = CheckState.Checked;

                // Two-byte settings are little-endian: 0x34 at byte 21 and 0x12 at byte 22 give
                // 0x1234.
                temp = bufcfg[22];
                temp <<= 8;
                temp += bufcfg[21];
                // ChangeColor is applied with the same value loaded into numColor.
                numColor.Value = temp;
                ChangeColor(temp);

                temp = bufcfg[24];
                temp <<= 8;
                temp += bufcfg[23];
                numStartLine.Value = temp;
                temp = bufcfg[26];
                temp <<= 8;
                temp += bufcfg[25];
                numStartColume.Value = temp;

                if (bufcfg[27] == 0)
                    chboxStartPW.CheckState = CheckState.Unchecked;
                else
                    chboxStartPW.CheckState = CheckState.Checked;
                // Three GBK texts follow at fixed widths: 16 bytes at 28, 32 at 44 and 16 at 76.
                // They end just before byte 92.
                byte[] b0 = CopyArrayToString(bufcfg, 28, 16);
                b0 = System.Text.Encoding.Convert(gbk, utf8, b0);
                string s1 = utf8.GetString(b0);
                s1 = s1.Replace("\0", "");
                txtStartPW.Text = s1;

                byte[] b1 = CopyArrayToString(bufcfg, 44, 32);
                b1 = System.Text.Encoding.Convert(gbk, utf8, b1);
                string s2 = utf8.GetString(b1);
                s2 = s2.Replace("\0", "");
                txtStart.Text = s2;

                byte[] b2 = CopyArrayToString(bufcfg, 76, 16);
                b2 = System.Text.Encoding.Convert(gbk, utf8, b2);
                string s3 = utf8.GetString(b2);
                s3 = s3.Replace("\0", "");
                txtName.Text = s3;

                cboxVoicePrompt.SelectedIndex = bufcfg[92];
                cboxKeyBeep.SelectedIndex = bufcfg[93];

                cboxKeyLock.SelectedIndex = bufcfg[94];
                cboxLockTimer.SelectedIndex = bufcfg[95];
                cboxLEDTimer.SelectedIndex = bufcfg[98];
                cboxMenuTimer.SelectedIndex = bufcfg[101];

                cboxDW.SelectedIndex = bufcfg[102];
                cboxTalkaround.SelectedIndex = bufcfg[103];
                cboxAlarmType.SelectedIndex = bufcfg[104];

                if (bufcfg[105] == 0)
                    chboxAPO.CheckState = CheckState.Unchecked;     //自动关机
                else
                    chboxAPO.CheckState = CheckState.Checked; 

                // The auto power-off time is a 32-bit little-endian count of seconds: 3725 shows
                // as 1 h, 2 min, 5 s.
                temp = bufcfg[109];
                temp <<= 8;
                temp += bufcfg[108];
                temp <<= 8;
                temp += bufcfg[107];
                temp <<= 8;
                temp += bufcfg[106];
                numHour.Value=temp/3600;;
                numMinute.Value = temp%3600/60;
                numSecond.Value = temp % 60;
                // Four alarm-clock entries of three bytes each start at 115, holding kind, hour
                // and minute; the third entry is at 121.
                cboxClock1.SelectedIndex = bufcfg[115];
                numHour1.Value = bufcfg[116];
                numMin1.Value = bufcfg[117];
                cboxClock2.SelectedIndex = bufcfg[118];
                numHour2.Value = bufcfg[119];
                numMin2.Value = bufcfg[120];
                cboxClock3.SelectedIndex = bufcfg[121];
                numHour3.Value = bufcfg[122];
                numMin3.Value = bufcfg[123];
                cboxClock4.SelectedIndex = bufcfg[124];
                numHour4.Value = bufcfg[125];
                numMin4.Value = bufcfg[126];

                cboxHighTemp.SelectedIndex = bufcfg[127];
                // Temperatures are stored offset by 128, so a byte of 100 shows as -28.
                numHighTemp.Value = bufcfg[128] - 128;
                cboxLowTemp.SelectedIndex = bufcfg[129];
                numLowTemp.Value = bufcfg[130] - 128;

                cboxTXPri.SelectedIndex = bufcfg[131];
                cboxMainPTT.SelectedIndex = bufcfg[132];
                cboxStep.SelectedIndex = bufcfg[133];
                cboxStandbyRange.SelectedIndex = bufcfg[134];
                cboxMainRange.SelectedIndex = bufcfg[137];
                cboxWorkModeA.SelectedIndex = bufcfg[138];
                cboxDisModeA.SelectedIndex = bufcfg[139];
                // Zone and channel numbers are stored zero-based and shown one-based.
                numZoneOfA.Value = bufcfg[140] + 1;
                // Channel A is 16 bits at 141 and 142, so bytes 0x03 and 0x00 show as channel 4.
                temp = bufcfg[142];
                temp <<= 8;
                temp += bufcfg[141];
                numCHA.Value = temp + 1;
                cboxWorkModeB.SelectedIndex = bufcfg[143];
                cboxDisModeB.SelectedIndex = bufcfg[144];
                numZoneOfB.Value = bufcfg[145] + 1;
                temp = bufcfg[147];
                temp <<= 8;
                temp += bufcfg[146];
                numCHB.Value = temp + 1;
                // Four lock ranges of five bytes each start at 153: a mode byte, then a 16-bit
                // start and a 16-bit end. The second range occupies 158 to 162.
                cboxLock1.SelectedIndex = bufcfg[153];
                temp = bufcfg[155];
                temp <<= 8;
                temp += bufcfg[154];
                numStart1.Value = temp;
                temp = bufcfg[157];
                temp <<= 8;
                temp += bufcfg[156];
                numEnd1.Value = temp;
                cboxLock2.SelectedIndex = bufcfg[158];
                temp = bufcfg[160];
                temp <<= 8;
                temp += bufcfg[159];
                numStart2.Value = temp;
                temp = bufcfg[162];
                temp <<= 8;
                temp += bufcfg[161];
                numEnd2.Value = temp;
                cboxLock3.SelectedIndex = bufcfg[163];
                temp = bufcfg[165];
                temp <<= 8;
                temp += bufcfg[164];
                numStart3.Value = temp;
                temp = bufcfg[167];
                temp <<= 8;
                temp += bufcfg[166];
                numEnd3.Value = temp;
                cboxLock4.SelectedIndex = bufcfg[168];
                temp = bufcfg[170];
                temp <<= 8;
                temp += bufcfg[169];
                numStart4.Value = temp;
                temp = bufcfg[172];
                temp <<= 8;
                temp += bufcfg[171];
                numEnd4.Value = temp;
                cboxScanDir.SelectedIndex = bufcfg[173];
                cboxScanMode.SelectedIndex = bufcfg[174];
                cboxScanReturn.SelectedIndex = bufcfg[175];
                cboxScanDwell.SelectedIndex = bufcfg[176];
                temp = bufcfg[178];
                temp <<= 8;
                temp += bufcfg[177];
                // The voice and RSSI detection settings are 16-bit indexes, unlike the other combo
                // fields, which read one byte.
                cboxVoiceDet.SelectedIndex = temp;
                temp = bufcfg[180];
                temp <<= 8;
                temp += bufcfg[179];
                cboxRSSIDet.SelectedIndex = temp;

                cboxP1S.SelectedIndex = bufcfg[182];
                cboxP1L.SelectedIndex = bufcfg[183];

                cboxP2S.SelectedIndex = bufcfg[184];
                cboxP2L.SelectedIndex = bufcfg[185];

                cboxP3S.SelectedIndex = bufcfg[186];
                cboxP3L.SelectedIndex = bufcfg[187];

                cboxKey0.SelectedIndex = bufcfg[188];
                cboxKey1.SelectedIndex = bufcfg[189];
                cboxKey2.SelectedIndex = bufcfg[190];
                cboxKey3.SelectedIndex = bufcfg[191];
                cboxKey4.SelectedIndex = bufcfg[192];
                cboxKey5.SelectedIndex = bufcfg[193];
                cboxKey6.SelectedIndex = bufcfg[194];
                cboxKey7.SelectedIndex = bufcfg[195];
                cboxKey8.SelectedIndex = bufcfg[196];
                cboxKey9.SelectedIndex = bufcfg[197];

                cboxGPS.SelectedIndex = bufcfg[198];
                cboxGPSBaud.SelectedIndex = bufcfg[199];
                cboxUTC.SelectedIndex = bufcfg[200];

                // Bytes 256 to 276 hold the audio settings: a 16-bit tone at 256, then single
                // bytes, and a 16-bit relay delay at 273.
                temp = bufcfg[257];
                temp <<= 8;
                temp += bufcfg[256];
                numTone.Value = temp;
                numSQ.Value = bufcfg[258];

                numTXMIC.Value = bufcfg[261];
                numRXSPK.Value = bufcfg[262];
                cboxTXStartBeep.SelectedIndex = bufcfg[267];
                cboxRogerBeep.SelectedIndex = bufcfg[268];

                cboxVOX.SelectedIndex = bufcfg[269];
                numVOXTH.Value = bufcfg[270];
                cboxVOXDelay.SelectedIndex = bufcfg[271];

                cboxDetectRange.SelectedIndex = bufcfg[272];
                temp = bufcfg[274];
                temp <<= 8;
                temp += bufcfg[273];
                cboxRelayDelay.SelectedIndex = temp;
                numGlitch.Value = bufcfg[276];

                // The DTMF settings occupy bytes 512 to 521, just before the code table at 522.
                cboxSendDelay.SelectedIndex = bufcfg[512];
                cboxSendDuration.SelectedIndex = bufcfg[513];
                cboxSendInterval.SelectedIndex = bufcfg[514];
                cboxSendMode.SelectedIndex = bufcfg[515];
                cboxSendSelect.SelectedIndex = bufcfg[516];
                cboxDTMFDis.SelectedIndex = bufcfg[517];
                numDTMFGain.Value = bufcfg[518];
                numDecodeTH.Value = bufcfg[519];
                cboxRemote.SelectedIndex = bufcfg[520];
                cboxCalTime.SelectedIndex = bufcfg[521];

                // The DTMF table has 20 entries of 16 bytes starting at 522, so it ends at 841.
                // Byte 15 of each entry is the code length, and only lengths up to 14 are shown;
                // any other value blanks the row.
                for (int i = 0; i < 20; i++)
                {
                    temp = bufcfg[537 + i * 16];
                    if (temp <= 14)
                    {
                        // Only the first temp bytes of the entry are decoded, so bytes beyond the
                        // stored length are ignored: a length of 3 before "123" shows "123".
                        byte[] b3 = CopyArrayToString(bufcfg, 522 + i * 16, temp);
                        b3 = System.Text.Encoding.Convert(gbk, utf8, b3);
                        string s = utf8.GetString(b3);
                        s = s.Replace("\0", "");
                        listDTMF.Items[i].SubItems[3].Text = s;
                    }
                    else
                    {
                        listDTMF.Items[i].SubItems[3].Text = "";
                    }
                }
                
                // The recording settings follow the DTMF table: three single bytes at 843 to 845
                // and two 16-bit counts at 846 and 848.
                cboxRecord.SelectedIndex = bufcfg[843];
                cboxTXRecord.SelectedIndex = bufcfg[844];
                cboxRXRecord.SelectedIndex = bufcfg[845];

                temp = bufcfg[847];
                temp <<= 8;
                temp += bufcfg[846];
                numCurrentRec.Value = temp;
                temp = bufcfg[849];
                temp <<= 8;
                temp += bufcfg[848];
                numTXRecord.Value = temp;

                //读取收音机数据
                cboxFMMode.SelectedIndex = bufFm[1];
                cboxFMStandby.SelectedIndex = bufFm[5];
                cboxFMScan.SelectedIndex = bufFm[8];

                for (int i = 0; i < 32; i++)
                {
                    // Preset i is two little-endian bytes at 9 + 2 * i; preset 31 ends at byte 72,
                    // and the SW table starts at 73.
                    temp = bufFm[9 + i * 2 + 1];
                    temp <<= 8;
                    temp += bufFm[9 + i * 2];
                    // Broadcast presets outside the band are shown as the band's lower edge. FM is
                    // in 0.1 MHz (640 to 1080 shows 64.0 to 108.0), SW is in kHz shown as MHz
                    // (2300 shows "02.300"), and MW and LW are shown in kHz as stored.
                    if (temp > 1080 || temp < 640)
                        temp = 640;
                    // A stored 985 shows as "098.5", and an out-of-range 1200 is replaced by 640
                    // and shows as "064.0".
                    listFM.Items[i].SubItems[2].Text = ((decimal)temp / 10).ToString("000.0");
                }

                for (int i = 0; i < 32; i++)
                {
                    // SW presets start at 73; a stored 9650 shows as "09.650".
                    temp = bufFm[73 + i * 2 + 1];
                    temp <<= 8;
                    temp += bufFm[73 + i * 2];
                    if (temp > 21850 || temp < 2300)
                        temp = 2300;
                    listFM.Items[i].SubItems[3].Text = ((decimal)temp / 1000).ToString("00.000");
                }

                for (int i = 0; i < 32; i++)
                {
                    temp = bufFm[137 + i * 2 + 1];
                    temp <<= 8;
                    temp += bufFm[137 + i * 2];
                    // MW accepts 520 to 1710 and LW 153 to 279, and out-of-range values show the
                    // lower edge, such as 520.
                    if (temp > 1710 || temp < 520)
                        temp =520;
                    listFM.Items[i].SubItems[4].Text = temp.ToString();
                }

                for (int i = 0; i < 32; i++)
                {
                    temp = bufFm[201 + i * 2 + 1];
                    temp <<= 8;
                    temp += bufFm[201 + i * 2];
                    if (temp > 279 || temp < 153)
                        temp = 153;
                    listFM.Items[i].SubItems[5].Text = temp.ToString();
                }

            }
            catch
            {
                // The message uses the language that flgLanguage selects, with English for any
                // value other than 0 or 1.
                if (flgLanguage == 0)
                    MessageBox.Show("数据异常!");
                else if(flgLanguage==1)
                    MessageBox.Show("數據異常!");
                else
                    MessageBox.Show("Data Error!");
            }
        }

        //把界面数据存回缓冲区, the mirror of DataToPanel: each control at the offset and width it is read from
        public void PanelToData()
        {
            // Width 1 stores each value as one byte at its offset. The list mirrors DataToPanel's
            // one-byte reads, so a field added to either method needs the same offset in the
            // other.
            PutValues(bufCFG, 1, chboxStartPIC, 16, cboxTProtect, 17, chboxStartBeep, 19, chboxStartupLab, 20, chboxStartPW, 27,
                cboxVoicePrompt, 92, cboxKeyBeep, 93, cboxKeyLock, 94, cboxLockTimer, 95, cboxLEDTimer, 98, cboxMenuTimer, 101,
                cboxDW, 102, cboxTalkaround, 103, cboxAlarmType, 104, chboxAPO, 105,
                cboxClock1, 115, numHour1, 116, numMin1, 117, cboxClock2, 118, numHour2, 119, numMin2, 120,
                cboxClock3, 121, numHour3, 122, numMin3, 123, cboxClock4, 124, numHour4, 125, numMin4, 126,
                cboxHighTemp, 127, cboxLowTemp, 129, cboxTXPri, 131, cboxMainPTT, 132, cboxStep, 133, cboxStandbyRange, 134,
                cboxMainRange, 137, cboxWorkModeA, 138, cboxDisModeA, 139, cboxWorkModeB, 143, cboxDisModeB, 144,
                cboxLock1, 153, cboxLock2, 158, cboxLock3, 163, cboxLock4, 168,
                cboxScanDir, 173, cboxScanMode, 174, cboxScanReturn, 175, cboxScanDwell, 176,
                cboxP1S, 182, cboxP1L, 183, cboxP2S, 184, cboxP2L, 185, cboxP3S, 186, cboxP3L, 187,
                cboxKey0, 188, cboxKey1, 189, cboxKey2, 190, cboxKey3, 191, cboxKey4, 192,
                cboxKey5, 193, cboxKey6, 194, cboxKey7, 195, cboxKey8, 196, cboxKey9, 197,
                cboxGPS, 198, cboxGPSBaud, 199, cboxUTC, 200, numSQ, 258, numTXMIC, 261, numRXSPK, 262,
                cboxTXStartBeep, 267, cboxRogerBeep, 268, cboxVOX, 269, numVOXTH, 270, cboxVOXDelay, 271, cboxDetectRange, 272,
                numGlitch, 276, cboxSendDelay, 512, cboxSendDuration, 513, cboxSendInterval, 514, cboxSendMode, 515,
                cboxSendSelect, 516, cboxDTMFDis, 517, numDTMFGain, 518, numDecodeTH, 519, cboxRemote, 520, cboxCalTime, 521,
                cboxRecord, 843, cboxTXRecord, 844, cboxRXRecord, 845);
            // Width 2 writes through SetInt16Data at the same offsets from which DataToPanel reads
            // these 16-bit values.
            PutValues(bufCFG, 2, numColor, 21, numStartLine, 23, numStartColume, 25, cboxVoiceDet, 177, cboxRSSIDet, 179,
                numStart1, 154, numEnd1, 156, numStart2, 159, numEnd2, 161, numStart3, 164, numEnd3, 166, numStart4, 169, numEnd4, 171,
                numTone, 256, cboxRelayDelay, 273, numCurrentRec, 846, numTXRecord, 848);
            // Only the three broadcast mode bytes go through PutValues; the preset tables are
            // written from the list texts below.
            PutValues(bufFM, 1, cboxFMMode, 1, cboxFMStandby, 5, cboxFMScan, 8);

            // The three texts go back at the offsets and widths they are read from: 16 bytes at
            // 28, 32 at 44 and 16 at 76.
            SaveString(bufCFG, 28, 16, txtStartPW.Text);
            SaveString(bufCFG, 44, 32, txtStart.Text);
            SaveString(bufCFG, 76, 16, txtName.Text);
            // The power-off time goes back as seconds, so 1 h, 2 min and 5 s give 3725.
            SetInt32Data(bufCFG, 106, (int)(numHour.Value * 3600 + numMinute.Value * 60 + numSecond.Value));
            // Temperatures get their offset of 128 back, so -28 is stored as 100.
            bufCFG[128] = (byte)(numHighTemp.Value + 128);
            bufCFG[130] = (byte)(numLowTemp.Value + 128);
            // Zone and channel numbers are stored one less than shown, so channel 4 is stored as
            // 3.
            bufCFG[140] = (byte)(numZoneOfA.Value - 1);
            SetInt16Data(bufCFG, 141, (int)numCHA.Value - 1);
            bufCFG[145] = (byte)(numZoneOfB.Value - 1);
            SetInt16Data(bufCFG, 146, (int)numCHB.Value - 1);

            // DTMF codes: up to 14 bytes each, then the length at byte 15 of the entry.
            for (int i = 0; i < 20; i++)
            {
                string code = listDTMF.Items[i].SubItems[3].Text;
                SaveString(bufCFG, 522 + i * 16, 15, code);
                // The length written is the code's character count.
                bufCFG[537 + i * 16] = (byte)code.Length;
            }

            for (int i = 0; i < 32; i++)
            {
                // List texts are converted back to stored units: "098.5" times 10 gives 985 and
                // "09.650" times 1000 gives 9650. MW and LW are already whole numbers.
                SetInt16Data(bufFM, 9 + i * 2, (int)(decimal.Parse(listFM.Items[i].SubItems[2].Text) * 10));
                SetInt16Data(bufFM, 73 + i * 2, (int)(decimal.Parse(listFM.Items[i].SubItems[3].Text) * 1000));
                SetInt16Data(bufFM, 137 + i * 2, Convert.ToInt32(listFM.Items[i].SubItems[4].Text));
                SetInt16Data(bufFM, 201 + i * 2, Convert.ToInt32(listFM.Items[i].SubItems[5].Text));
            }

            for (int i = 0; i < 256; i++)
            {
                // Zone names and all 200 slots of every zone are written back, so changes made by
                // btnZoneAdd_Click and btnZoneRemove_Click reach bufZone only here.
                SaveString(bufZone, i * 512 + 4, 16, listZone.Items[i].SubItems[2].Text);
                for (int j = 0; j < 200; j++)
                    SetInt16Data(bufZone, i * 512 + 20 + j * 2, bufZoneListRight[i, j]);
            }
        }

        // Pairs of a control and its offset: a check box gives 0 or 1, a list its index, a number its value.
        private void PutValues(byte[] buf, int width, params object[] pairs)
        {
            // The pairs are read two at a time: pairs[i] is the control and pairs[i + 1] its
            // offset, boxed as an int.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                object c = pairs[i];
                // The control's type picks the value: a ticked check box gives 1, a combo box its
                // selected index, and anything else is cast to NumericUpDown with its value
                // truncated.
                int value = c is CheckBox ? (((CheckBox)c).Checked ? 1 : 0)
                    : c is ComboBox ? ((ComboBox)c).SelectedIndex : (int)((NumericUpDown)c).Value;
                // Width 1 keeps only the low byte, so a value of 300 would be stored as 44.
                if (width == 1)
                    buf[(int)pairs[i + 1]] = (byte)value;
                else
                    SetInt16Data(buf, (int)pairs[i + 1], value);
            }
        }

        /// <summary>
        /// Converts one hex digit to its value; any other character returns 15, the same as 'F'.
        /// </summary>
        public byte HexValue(char asc)
        {
            if ((asc >= '0') && (asc <= '9'))
                return (byte)(asc - '0');

            // 'C' gives 12, and 'c' below gives the same.
            if ((asc >= 'A') && (asc <= 'F'))
                return (byte)(asc - 'A' + 10);

            if ((asc >= 'a') && (asc <= 'f'))
                return (byte)(asc - 'a' + 10);

            return 15;
        }
    }
}
