using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DM550_NOLCD
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            object[] offOn = { "Off", "On" };
            object[] timers = new object[] { "Off" }.Concat(Seq(5, 60, 5)).Concat(Seq(75, 600, 15)).ToArray();
            object[] delays = new object[] { "0" }.Concat(Seq(100, 2000, 100)).ToArray();
            object[] keys = { "None", "Monitor", "Power", "Dual Watch", "TX Priority", "Scan", "Backlight", "Roger", "FM Radio",
                "Talkaround", "Alarm", "Freq Detect", "CTC/DCS Scan", "Single Tone" };
            string[] dcs = ("023 025 026 031 032 036 043 047 051 053 054 065 071 072 073 074 114 115 116 122 125 131 132 134 " +
                "143 145 152 155 156 162 165 172 174 205 212 223 225 226 243 244 245 246 251 252 255 261 263 265 266 271 274 " +
                "306 311 315 325 331 332 343 346 351 356 364 365 371 411 412 413 423 431 432 445 446 452 454 455 462 464 465 " +
                "466 503 506 516 523 526 532 546 565 606 612 624 627 631 632 654 662 664 703 712 723 731 732 734 743 754").Split(' ');
            object[] tones = new object[] { "None" }.Concat(("67.0 69.3 71.9 74.4 77.0 79.7 82.5 85.4 88.5 91.5 94.8 97.4 100.0 " +
                "103.5 107.2 110.9 114.8 118.8 123.0 127.3 131.8 136.5 141.3 146.2 151.4 156.7 159.8 162.2 165.5 167.9 171.3 " +
                "173.8 177.3 179.9 183.5 186.2 189.9 192.8 196.6 199.5 203.5 206.5 210.7 218.1 225.7 229.1 233.6 241.8 250.3 " +
                "254.1").Split(' ')).Concat(dcs.Select(d => "D" + d + "N")).Concat(dcs.Select(d => "D" + d + "I")).ToArray();
            this.imageListRow = new System.Windows.Forms.ImageList(this.components);
            this.imageListRow.ImageSize = new System.Drawing.Size(1, 23);
            this.Comm = new DM550_NOLCD.Comm();
            this.Comm.BaudRate = 115200;

            // menu and port bar
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mbtnRead = new System.Windows.Forms.ToolStripMenuItem("Read");
            this.mbtnWrite = new System.Windows.Forms.ToolStripMenuItem("Write");
            this.mbtnLanguage = new System.Windows.Forms.ToolStripMenuItem("Language");
            this.mbtnSimplified = new System.Windows.Forms.ToolStripMenuItem("简体中文");
            this.mbtnTraditional = new System.Windows.Forms.ToolStripMenuItem("繁體中文");
            this.mbtnEnglish = new System.Windows.Forms.ToolStripMenuItem("English");
            this.mbtnLanguage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mbtnSimplified, this.mbtnTraditional, this.mbtnEnglish });
            this.mbtnRead.Click += new System.EventHandler(this.mbtnRead_Click);
            this.mbtnWrite.Click += new System.EventHandler(this.mbtnWrite_Click);
            this.mbtnLanguage.Click += new System.EventHandler(this.mbtnLanguage_Click);
            this.mbtnSimplified.Click += new System.EventHandler(this.mbtnLanguageItem_Click);
            this.mbtnTraditional.Click += new System.EventHandler(this.mbtnLanguageItem_Click);
            this.mbtnEnglish.Click += new System.EventHandler(this.mbtnLanguageItem_Click);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mbtnRead, this.mbtnWrite, this.mbtnLanguage });
            this.cboxCom = new System.Windows.Forms.ComboBox();
            this.cboxCom.SetBounds(45, 30, 150, 21);
            this.txtOld = new System.Windows.Forms.TextBox();
            this.txtOld.SetBounds(275, 30, 120, 21);
            this.chboxNewPW = new System.Windows.Forms.CheckBox();
            this.chboxNewPW.Text = "New password";
            this.chboxNewPW.SetBounds(410, 30, 110, 21);
            this.txtNew = new System.Windows.Forms.TextBox();
            this.txtNew.SetBounds(520, 30, 120, 21);

            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabControl1.SetBounds(0, 56, 1150, 640);
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabChannel = new System.Windows.Forms.TabPage("Channels");
            this.tabZone = new System.Windows.Forms.TabPage("Zones");
            this.tabSettings = new System.Windows.Forms.TabPage("Settings");
            this.tabFM = new System.Windows.Forms.TabPage("FM Radio");
            this.tabDTMF = new System.Windows.Forms.TabPage("DTMF");
            this.tabTime = new System.Windows.Forms.TabPage("Timed Messages");
            this.tabPicture = new System.Windows.Forms.TabPage("Pictures");
            this.tabControl1.TabPages.AddRange(new System.Windows.Forms.TabPage[] { this.tabChannel, this.tabZone, this.tabSettings,
                this.tabFM, this.tabDTMF, this.tabTime, this.tabPicture });
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);

            // channels
            this.txtRxFreq = new System.Windows.Forms.TextBox();
            this.cboxRxSub = Combo(tones);
            this.cboxRxSub.DropDownStyle = ComboBoxStyle.DropDown;
            this.txtTxFreq = new System.Windows.Forms.TextBox();
            this.cboxTxSub = Combo(tones);
            this.cboxTxSub.DropDownStyle = ComboBoxStyle.DropDown;
            this.cboxPower = Combo();
            this.cboxBand = Combo("Wide", "Narrow");
            this.cboxScan = Combo();
            this.cboxTXPriority = Combo("Allow TX", "Channel Free", "CTC/DCS Idle");
            this.cboxScramble = Combo(new object[] { "Off" }.Concat(Seq(1, 8, 1)).ToArray());
            this.cboxTailTone = Combo(offOn);
            this.cboxTOT = Combo(new object[] { "Off" }.Concat(Seq(15, 450, 15)).ToArray());
            this.cboxCTDCSelet = Combo("Normal", "Encrypt 1", "Encrypt 2", "Encrypt 3", "Mute Code");
            this.textMuteCode = new System.Windows.Forms.TextBox();
            this.textCHName = new System.Windows.Forms.TextBox();
            this.cboxAMFM = Combo("FM", "AM");
            this.listChannel = List(0, 0, 1140, 610, "", 0, "No.", 51, "RX Freq", 90, "RX CTC/DCS", 60, "TX Freq", 90, "TX CTC/DCS", 60,
                "Power", 50, "Band", 50, "Scan", 50, "TX Priority", 80, "Scramble", 50, "Tail Tone", 50, "TOT", 50, "CTC/DCS Select", 80,
                "Mute Code", 110, "Name", 112, "AM/FM", 50);
            this.listChannel.Dock = DockStyle.Fill;
            this.listChannel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listChannel_MouseClick);
            foreach (Control c in new Control[] { this.txtRxFreq, this.cboxRxSub, this.txtTxFreq, this.cboxTxSub, this.cboxPower,
                this.cboxBand, this.cboxScan, this.cboxTXPriority, this.cboxScramble, this.cboxTailTone, this.cboxTOT,
                this.cboxCTDCSelet, this.textMuteCode, this.textCHName, this.cboxAMFM })
                c.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ChannelEditor_KeyDown);
            Editors(this.tabChannel, this.txtRxFreq, this.cboxRxSub, this.txtTxFreq, this.cboxTxSub, this.cboxPower, this.cboxBand,
                this.cboxScan, this.cboxTXPriority, this.cboxScramble, this.cboxTailTone, this.cboxTOT, this.cboxCTDCSelet,
                this.textMuteCode, this.textCHName, this.cboxAMFM, this.listChannel);

            // zones
            this.textZoneName = new System.Windows.Forms.TextBox();
            this.listZone = List(0, 25, 280, 580, "", 0, "No.", 96, "Zone Name", 161);
            this.ListZoneUnChecked = List(300, 25, 280, 580, "", 0, "CH", 60, "Channel", 190);
            this.ListZoneChecked = List(700, 25, 300, 580, "", 0, "Slot", 60, "Zone Member", 210);
            this.btnZoneAdd = new System.Windows.Forms.Button();
            this.btnZoneAdd.Text = "Add >>";
            this.btnZoneAdd.SetBounds(595, 200, 90, 25);
            this.btnZoneRemove = new System.Windows.Forms.Button();
            this.btnZoneRemove.Text = "<< Remove";
            this.btnZoneRemove.SetBounds(595, 240, 90, 25);
            this.listZone.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listZone_MouseClick);
            this.textZoneName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textZoneName_KeyDown);
            this.ListZoneUnChecked.SelectedIndexChanged += new System.EventHandler(this.ListZoneUnChecked_SelectedIndexChanged);
            this.ListZoneChecked.SelectedIndexChanged += new System.EventHandler(this.ListZoneChecked_SelectedIndexChanged);
            this.btnZoneAdd.Click += new System.EventHandler(this.btnZoneAdd_Click);
            this.btnZoneRemove.Click += new System.EventHandler(this.btnZoneRemove_Click);
            Editors(this.tabZone, this.textZoneName, this.listZone, this.ListZoneUnChecked, this.ListZoneChecked, this.btnZoneAdd, this.btnZoneRemove);

            // FM radio
            this.numFMFreq = Num(64, 108);
            this.numFMFreq.DecimalPlaces = 1;
            this.numFMFreq.Increment = 0.1m;
            this.numSWFreq = Num(2.3m, 21.85m);
            this.numSWFreq.DecimalPlaces = 3;
            this.numSWFreq.Increment = 0.005m;
            this.numMWFreq = Num(520, 1710);
            this.numLWFreq = Num(153, 279);
            this.listFM = List(0, 26, 640, 580, "", 0, "No.", 131, "FM (MHz)", 120, "SW (MHz)", 120, "MW (kHz)", 120, "LW (kHz)", 120);
            this.listFM.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listFM_MouseClick);
            foreach (NumericUpDown n in new[] { this.numFMFreq, this.numSWFreq, this.numMWFreq, this.numLWFreq })
                n.ValueChanged += new System.EventHandler(this.FMEditor_ValueChanged);
            Editors(this.tabFM, this.numFMFreq, this.numSWFreq, this.numMWFreq, this.numLWFreq, this.listFM);

            // DTMF
            this.txtDTMFCode = new System.Windows.Forms.TextBox();
            this.txtDTMFCode.MaxLength = 14;
            this.listDTMF = List(0, 24, 650, 580, "", 0, "No.", 60, "Name", 226, "Code", 339);
            this.listDTMF.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listDTMF_MouseClick);
            this.txtDTMFCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDTMFCode_KeyDown);
            Editors(this.tabDTMF, this.txtDTMFCode, this.listDTMF);

            // timed messages
            this.numTYear = Num(0, 99);
            this.numTMonth = Num(1, 12);
            this.numTDay = Num(1, 31);
            this.numTHour = Num(0, 23);
            this.numTMin = Num(0, 59);
            this.txtTime = new System.Windows.Forms.TextBox();
            this.listTime = List(0, 20, 520, 580, "", 0, "No.", 55, "Time", 176, "Text", 262);
            this.listTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listTime_MouseClick);
            foreach (Control c in new Control[] { this.numTYear, this.numTMonth, this.numTDay, this.numTHour, this.numTMin, this.txtTime })
                c.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TimeEditor_KeyDown);
            Editors(this.tabTime, this.numTYear, this.numTMonth, this.numTDay, this.numTHour, this.numTMin, this.txtTime, this.listTime);

            // pictures
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox1.SetBounds(10, 10, 160, 128);
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.btnOpenPic = Button("Open picture...", 190, 10);
            this.BtnWritePIC1 = Button("Write boot picture", 190, 45);
            this.labCntPIC = new System.Windows.Forms.Label();
            this.labCntPIC.SetBounds(350, 50, 80, 20);
            this.labCntPIC.Text = "0";
            this.btnOpenPack = Button("Open pack...", 190, 160);
            this.BtnWritePIC2 = Button("Write picture pack", 190, 195);
            this.labCntPIC2 = new System.Windows.Forms.Label();
            this.labCntPIC2.SetBounds(350, 200, 80, 20);
            this.labCntPIC2.Text = "0";
            this.btnOpenPic.Click += new System.EventHandler(this.btnOpenPic_Click);
            this.BtnWritePIC1.Click += new System.EventHandler(this.BtnWritePIC1_Click);
            this.btnOpenPack.Click += new System.EventHandler(this.btnOpenPack_Click);
            this.BtnWritePIC2.Click += new System.EventHandler(this.BtnWritePIC2_Click);
            Editors(this.tabPicture, this.pictureBox1, this.btnOpenPic, this.BtnWritePIC1, this.labCntPIC, this.btnOpenPack, this.BtnWritePIC2, this.labCntPIC2);

            // settings
            Place(this.chboxStartPIC = new System.Windows.Forms.CheckBox(), "Boot picture");
            Place(this.chboxStartBeep = new System.Windows.Forms.CheckBox(), "Boot beep");
            Place(this.chboxStartupLab = new System.Windows.Forms.CheckBox(), "Show boot text");
            Place(this.txtStart = new System.Windows.Forms.TextBox(), "Boot text");
            Place(this.numColor = Num(0, 65535), "Text colour");
            this.numColor.ValueChanged += new System.EventHandler(this.numColor_ValueChanged);
            Place(this.labPromptText = new System.Windows.Forms.Label(), "Colour");
            Place(this.numStartLine = Num(0, 65535), "Text line");
            Place(this.numStartColume = Num(0, 65535), "Text column");
            Place(this.chboxStartPW = new System.Windows.Forms.CheckBox(), "Ask password");
            Place(this.txtStartPW = new System.Windows.Forms.TextBox(), "Password");
            Place(this.txtName = new System.Windows.Forms.TextBox(), "Radio name");
            Place(this.cboxTProtect = Combo(offOn), "TX protect");
            Place(this.cboxVoicePrompt = Combo(offOn), "Voice prompt");
            Place(this.cboxKeyBeep = Combo(offOn), "Key beep");
            Place(this.cboxKeyLock = Combo(offOn), "Key lock");
            Place(this.cboxLockTimer = Combo(timers), "Lock timer (s)");
            Place(this.cboxLEDTimer = Combo(timers), "Backlight (s)");
            Place(this.cboxMenuTimer = Combo(timers), "Menu timer (s)");
            Place(this.cboxDW = Combo(offOn), "Dual watch");
            Place(this.cboxTalkaround = Combo("Off", "Talkaround", "Reverse"), "Talkaround");
            Place(this.cboxAlarmType = Combo("Local", "Remote", "Local+Remote"), "Alarm type");
            Place(this.chboxAPO = new System.Windows.Forms.CheckBox(), "Auto power off");
            Place(this.numHour = Num(0, 9999), "APO hours");
            Place(this.numMinute = Num(0, 59), "APO minutes");
            Place(this.numSecond = Num(0, 59), "APO seconds");
            Place(this.cboxClock1 = Combo("Off", "Power On", "Power Off"), "Clock 1");
            Place(this.numHour1 = Num(0, 23), "Clock 1 hour");
            Place(this.numMin1 = Num(0, 59), "Clock 1 minute");
            Place(this.cboxClock2 = Combo("Off", "Power On", "Power Off"), "Clock 2");
            Place(this.numHour2 = Num(0, 23), "Clock 2 hour");
            Place(this.numMin2 = Num(0, 59), "Clock 2 minute");
            Place(this.cboxClock3 = Combo("Off", "Power On", "Power Off"), "Clock 3");
            Place(this.numHour3 = Num(0, 23), "Clock 3 hour");
            Place(this.numMin3 = Num(0, 59), "Clock 3 minute");
            Place(this.cboxClock4 = Combo("Off", "Power On", "Power Off"), "Clock 4");
            Place(this.numHour4 = Num(0, 23), "Clock 4 hour");
            Place(this.numMin4 = Num(0, 59), "Clock 4 minute");
            Place(this.cboxHighTemp = Combo(offOn), "High temp alarm");
            Place(this.numHighTemp = Num(-128, 127), "High temp");
            Place(this.cboxLowTemp = Combo(offOn), "Low temp alarm");
            Place(this.numLowTemp = Num(-128, 127), "Low temp");
            Place(this.cboxTXPri = Combo("Edit", "Busy"), "TX priority");
            Place(this.cboxMainPTT = Combo("Band A", "Main Band"), "Main PTT");
            Place(this.cboxStep = Combo("2.5K", "5K", "6.25K", "10K", "12.5K", "20K", "25K", "50K", "100K"), "Step");
            Place(this.cboxStandbyRange = Combo("A", "B"), "Standby band");
            Place(this.cboxMainRange = Combo("A", "B"), "Main band");
            Place(this.cboxWorkModeA = Combo("Frequency", "Channel", "Zone"), "A work mode");
            Place(this.cboxDisModeA = Combo("Channel", "Frequency", "Name"), "A display");
            Place(this.numZoneOfA = Num(1, 256), "A zone");
            Place(this.numCHA = Num(1, 1024), "A channel");
            Place(this.cboxWorkModeB = Combo("Frequency", "Channel", "Zone"), "B work mode");
            Place(this.cboxDisModeB = Combo("Channel", "Frequency", "Name"), "B display");
            Place(this.numZoneOfB = Num(1, 256), "B zone");
            Place(this.numCHB = Num(1, 1024), "B channel");
            Place(this.cboxLock1 = Combo("Unlock", "RX Only", "Lock"), "Band 1 lock");
            Place(this.numStart1 = Num(0, 65535), "Band 1 start");
            Place(this.numEnd1 = Num(0, 65535), "Band 1 end");
            Place(this.cboxLock2 = Combo("Unlock", "RX Only", "Lock"), "Band 2 lock");
            Place(this.numStart2 = Num(0, 65535), "Band 2 start");
            Place(this.numEnd2 = Num(0, 65535), "Band 2 end");
            Place(this.cboxLock3 = Combo("Unlock", "RX Only", "Lock"), "Band 3 lock");
            Place(this.numStart3 = Num(0, 65535), "Band 3 start");
            Place(this.numEnd3 = Num(0, 65535), "Band 3 end");
            Place(this.cboxLock4 = Combo("Unlock", "RX Only", "Lock"), "Band 4 lock");
            Place(this.numStart4 = Num(0, 65535), "Band 4 start");
            Place(this.numEnd4 = Num(0, 65535), "Band 4 end");
            Place(this.cboxScanDir = Combo("Up", "Down"), "Scan direction");
            Place(this.cboxScanMode = Combo("CO", "TO", "SE"), "Scan mode");
            Place(this.cboxScanReturn = Combo("Original CH", "Current CH"), "Scan return");
            Place(this.cboxScanDwell = Combo(Seq(1, 30, 1)), "Scan dwell (s)");
            Place(this.cboxVoiceDet = Combo(delays), "Voice detect (ms)");
            Place(this.cboxRSSIDet = Combo(delays), "RSSI detect (ms)");
            Place(this.cboxP1S = Combo(keys), "P1 short");
            Place(this.cboxP1L = Combo(keys), "P1 long");
            Place(this.cboxP2S = Combo(keys), "P2 short");
            Place(this.cboxP2L = Combo(keys), "P2 long");
            Place(this.cboxP3S = Combo(keys), "P3 short");
            Place(this.cboxP3L = Combo(keys), "P3 long");
            Place(this.cboxKey0 = Combo(keys), "Key 0");
            Place(this.cboxKey1 = Combo(keys), "Key 1");
            Place(this.cboxKey2 = Combo(keys), "Key 2");
            Place(this.cboxKey3 = Combo(keys), "Key 3");
            Place(this.cboxKey4 = Combo(keys), "Key 4");
            Place(this.cboxKey5 = Combo(keys), "Key 5");
            Place(this.cboxKey6 = Combo(keys), "Key 6");
            Place(this.cboxKey7 = Combo(keys), "Key 7");
            Place(this.cboxKey8 = Combo(keys), "Key 8");
            Place(this.cboxKey9 = Combo(keys), "Key 9");
            Place(this.cboxGPS = Combo("Off", "On", "Auto"), "GPS");
            Place(this.cboxGPSBaud = Combo("4800", "9600", "19200", "38400", "57600", "115200"), "GPS baud");
            Place(this.cboxUTC = Combo(Seq(-12, 14, 1).Select(n => "UTC" + (n.ToString().StartsWith("-") ? "" : "+") + n).ToArray()), "Time zone");
            Place(this.numTone = Num(0, 65535), "Tone (Hz)");
            Place(this.numSQ = Num(0, 255), "Squelch");
            Place(this.numTXMIC = Num(0, 255), "Mic gain");
            Place(this.numRXSPK = Num(0, 255), "Speaker gain");
            Place(this.cboxTXStartBeep = Combo(offOn), "TX start beep");
            Place(this.cboxRogerBeep = Combo("Off", "Roger 1", "Roger 2"), "Roger beep");
            Place(this.cboxVOX = Combo(offOn), "VOX");
            Place(this.numVOXTH = Num(0, 255), "VOX threshold");
            Place(this.cboxVOXDelay = Combo("0.5", "1.0", "1.5", "2.0", "2.5", "3.0"), "VOX delay (s)");
            Place(this.cboxDetectRange = Combo("18-64", "64-136", "136-174", "174-240", "240-320", "320-400", "400-480", "480-560",
                "560-660", "840-1000"), "Detect range");
            Place(this.cboxRelayDelay = Combo(delays), "Relay delay (ms)");
            Place(this.numGlitch = Num(0, 255), "Glitch");
            Place(this.cboxSendDelay = Combo(delays), "DTMF delay (ms)");
            Place(this.cboxSendDuration = Combo(Seq(30, 200, 10)), "DTMF duration");
            Place(this.cboxSendInterval = Combo(Seq(30, 200, 10)), "DTMF interval");
            Place(this.cboxSendMode = Combo("Off", "TX Begin", "TX End", "Begin And End"), "DTMF send");
            Place(this.cboxSendSelect = Combo(Seq(1, 20, 1).Select(n => "DTMF-" + n.ToString().PadLeft(2, '0')).ToArray()), "DTMF code");
            Place(this.cboxDTMFDis = Combo(offOn), "DTMF display");
            Place(this.numDTMFGain = Num(0, 255), "DTMF gain");
            Place(this.numDecodeTH = Num(0, 255), "Decode threshold");
            Place(this.cboxRemote = Combo(offOn), "Remote control");
            Place(this.cboxCalTime = Combo(Seq(1, 10, 1)), "Call time (s)");
            Place(this.cboxRecord = Combo(offOn), "Recording");
            Place(this.cboxTXRecord = Combo(offOn), "TX recording");
            Place(this.cboxRXRecord = Combo(offOn), "RX recording");
            Place(this.numCurrentRec = Num(0, 65535), "Current record");
            Place(this.numTXRecord = Num(0, 65535), "TX record");
            Place(this.cboxFMMode = Combo("FM", "SW", "MW", "LW"), "Radio mode");
            Place(this.cboxFMStandby = Combo(offOn), "Radio standby");
            Place(this.cboxFMScan = Combo(offOn), "Radio scan");
            this.labPromptText.BorderStyle = BorderStyle.FixedSingle;

            // MainForm
            this.ClientSize = new System.Drawing.Size(1150, 700);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.cboxCom);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Port", Bounds = new Rectangle(8, 33, 36, 18) });
            this.Controls.Add(this.txtOld);
            this.Controls.Add(new System.Windows.Forms.Label { Text = "Password", Bounds = new Rectangle(210, 33, 64, 18) });
            this.Controls.Add(this.chboxNewPW);
            this.Controls.Add(this.txtNew);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Text = "Radio Programmer";
            this.Load += new System.EventHandler(this.MainForm_Load);
        }

        #endregion

        // Helpers of the form's layout: lists, combo boxes, number boxes and the settings grid.
        private static object[] Seq(int first, int last, int step)
        {
            return Enumerable.Range(0, (last - first) / step + 1).Select(n => (object)(first + n * step).ToString()).ToArray();
        }

        private static System.Windows.Forms.ComboBox Combo(params object[] items)
        {
            System.Windows.Forms.ComboBox c = new System.Windows.Forms.ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            c.Items.AddRange(items);
            return c;
        }

        private static System.Windows.Forms.NumericUpDown Num(decimal min, decimal max)
        {
            System.Windows.Forms.NumericUpDown n = new System.Windows.Forms.NumericUpDown();
            n.Minimum = min;
            n.Maximum = max;
            return n;
        }

        private static System.Windows.Forms.Button Button(string text, int x, int y)
        {
            System.Windows.Forms.Button b = new System.Windows.Forms.Button();
            b.Text = text;
            b.SetBounds(x, y, 150, 25);
            return b;
        }

        private System.Windows.Forms.ListView List(int x, int y, int width, int height, params object[] columns)
        {
            System.Windows.Forms.ListView l = new System.Windows.Forms.ListView();
            l.SetBounds(x, y, width, height);
            l.View = View.Details;
            l.FullRowSelect = true;
            l.GridLines = true;
            l.HideSelection = false;
            l.MultiSelect = false;
            l.SmallImageList = this.imageListRow;
            for (int i = 0; i < columns.Length; i += 2)
                l.Columns.Add((string)columns[i], (int)columns[i + 1]);
            return l;
        }

        // The editors come first, so that they lie above the list they edit; they stay hidden until a row is clicked.
        private static void Editors(Control page, params Control[] controls)
        {
            foreach (Control c in controls)
            {
                if (c is System.Windows.Forms.TextBox || c is System.Windows.Forms.ComboBox || c is System.Windows.Forms.NumericUpDown)
                    c.Visible = false;
                page.Controls.Add(c);
            }
        }

        private void Place(Control c, string caption)
        {
            int x = 8 + this.tabSettings.Controls.Count / 2 / 21 * 190, y = 8 + this.tabSettings.Controls.Count / 2 % 21 * 27;
            this.tabSettings.Controls.Add(new System.Windows.Forms.Label { Text = caption, Bounds = new Rectangle(x, y + 3, 96, 18) });
            if (c is System.Windows.Forms.CheckBox)
                c.SetBounds(x + 94, y, 16, 21);
            else
                c.SetBounds(x + 96, y, 86, 21);
            this.tabSettings.Controls.Add(c);
        }

        private System.Windows.Forms.ImageList imageListRow;
        private DM550_NOLCD.Comm Comm;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mbtnRead;
        private System.Windows.Forms.ToolStripMenuItem mbtnWrite;
        private System.Windows.Forms.ToolStripMenuItem mbtnLanguage;
        private System.Windows.Forms.ToolStripMenuItem mbtnSimplified;
        private System.Windows.Forms.ToolStripMenuItem mbtnTraditional;
        private System.Windows.Forms.ToolStripMenuItem mbtnEnglish;
        private System.Windows.Forms.ComboBox cboxCom;
        private System.Windows.Forms.TextBox txtOld;
        private System.Windows.Forms.CheckBox chboxNewPW;
        private System.Windows.Forms.TextBox txtNew;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabChannel;
        private System.Windows.Forms.TabPage tabZone;
        private System.Windows.Forms.TabPage tabSettings;
        private System.Windows.Forms.TabPage tabFM;
        private System.Windows.Forms.TabPage tabDTMF;
        private System.Windows.Forms.TabPage tabTime;
        private System.Windows.Forms.TabPage tabPicture;
        private System.Windows.Forms.ListView listChannel;
        private System.Windows.Forms.TextBox txtRxFreq;
        private System.Windows.Forms.ComboBox cboxRxSub;
        private System.Windows.Forms.TextBox txtTxFreq;
        private System.Windows.Forms.ComboBox cboxTxSub;
        private System.Windows.Forms.ComboBox cboxPower;
        private System.Windows.Forms.ComboBox cboxBand;
        private System.Windows.Forms.ComboBox cboxScan;
        private System.Windows.Forms.ComboBox cboxTXPriority;
        private System.Windows.Forms.ComboBox cboxScramble;
        private System.Windows.Forms.ComboBox cboxTailTone;
        private System.Windows.Forms.ComboBox cboxTOT;
        private System.Windows.Forms.ComboBox cboxCTDCSelet;
        private System.Windows.Forms.TextBox textMuteCode;
        private System.Windows.Forms.TextBox textCHName;
        private System.Windows.Forms.ComboBox cboxAMFM;
        private System.Windows.Forms.ListView listZone;
        private System.Windows.Forms.ListView ListZoneUnChecked;
        private System.Windows.Forms.ListView ListZoneChecked;
        private System.Windows.Forms.TextBox textZoneName;
        private System.Windows.Forms.Button btnZoneAdd;
        private System.Windows.Forms.Button btnZoneRemove;
        private System.Windows.Forms.ListView listFM;
        private System.Windows.Forms.NumericUpDown numFMFreq;
        private System.Windows.Forms.NumericUpDown numSWFreq;
        private System.Windows.Forms.NumericUpDown numMWFreq;
        private System.Windows.Forms.NumericUpDown numLWFreq;
        private System.Windows.Forms.ListView listDTMF;
        private System.Windows.Forms.TextBox txtDTMFCode;
        private System.Windows.Forms.ListView listTime;
        private System.Windows.Forms.NumericUpDown numTYear;
        private System.Windows.Forms.NumericUpDown numTMonth;
        private System.Windows.Forms.NumericUpDown numTDay;
        private System.Windows.Forms.NumericUpDown numTHour;
        private System.Windows.Forms.NumericUpDown numTMin;
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button btnOpenPic;
        private System.Windows.Forms.Button BtnWritePIC1;
        private System.Windows.Forms.Label labCntPIC;
        private System.Windows.Forms.Button btnOpenPack;
        private System.Windows.Forms.Button BtnWritePIC2;
        private System.Windows.Forms.Label labCntPIC2;
        private System.Windows.Forms.CheckBox chboxStartPIC;
        private System.Windows.Forms.CheckBox chboxStartBeep;
        private System.Windows.Forms.CheckBox chboxStartupLab;
        private System.Windows.Forms.CheckBox chboxStartPW;
        private System.Windows.Forms.CheckBox chboxAPO;
        private System.Windows.Forms.TextBox txtStartPW;
        private System.Windows.Forms.TextBox txtStart;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label labPromptText;
        private System.Windows.Forms.NumericUpDown numColor;
        private System.Windows.Forms.NumericUpDown numStartLine;
        private System.Windows.Forms.NumericUpDown numStartColume;
        private System.Windows.Forms.NumericUpDown numHour;
        private System.Windows.Forms.NumericUpDown numMinute;
        private System.Windows.Forms.NumericUpDown numSecond;
        private System.Windows.Forms.NumericUpDown numHour1;
        private System.Windows.Forms.NumericUpDown numHour2;
        private System.Windows.Forms.NumericUpDown numHour3;
        private System.Windows.Forms.NumericUpDown numHour4;
        private System.Windows.Forms.NumericUpDown numMin1;
        private System.Windows.Forms.NumericUpDown numMin2;
        private System.Windows.Forms.NumericUpDown numMin3;
        private System.Windows.Forms.NumericUpDown numMin4;
        private System.Windows.Forms.NumericUpDown numHighTemp;
        private System.Windows.Forms.NumericUpDown numLowTemp;
        private System.Windows.Forms.NumericUpDown numZoneOfA;
        private System.Windows.Forms.NumericUpDown numZoneOfB;
        private System.Windows.Forms.NumericUpDown numCHA;
        private System.Windows.Forms.NumericUpDown numCHB;
        private System.Windows.Forms.NumericUpDown numStart1;
        private System.Windows.Forms.NumericUpDown numStart2;
        private System.Windows.Forms.NumericUpDown numStart3;
        private System.Windows.Forms.NumericUpDown numStart4;
        private System.Windows.Forms.NumericUpDown numEnd1;
        private System.Windows.Forms.NumericUpDown numEnd2;
        private System.Windows.Forms.NumericUpDown numEnd3;
        private System.Windows.Forms.NumericUpDown numEnd4;
        private System.Windows.Forms.NumericUpDown numTone;
        private System.Windows.Forms.NumericUpDown numSQ;
        private System.Windows.Forms.NumericUpDown numTXMIC;
        private System.Windows.Forms.NumericUpDown numRXSPK;
        private System.Windows.Forms.NumericUpDown numVOXTH;
        private System.Windows.Forms.NumericUpDown numGlitch;
        private System.Windows.Forms.NumericUpDown numDTMFGain;
        private System.Windows.Forms.NumericUpDown numDecodeTH;
        private System.Windows.Forms.NumericUpDown numCurrentRec;
        private System.Windows.Forms.NumericUpDown numTXRecord;
        private System.Windows.Forms.ComboBox cboxTProtect;
        private System.Windows.Forms.ComboBox cboxVoicePrompt;
        private System.Windows.Forms.ComboBox cboxKeyBeep;
        private System.Windows.Forms.ComboBox cboxKeyLock;
        private System.Windows.Forms.ComboBox cboxLockTimer;
        private System.Windows.Forms.ComboBox cboxLEDTimer;
        private System.Windows.Forms.ComboBox cboxMenuTimer;
        private System.Windows.Forms.ComboBox cboxDW;
        private System.Windows.Forms.ComboBox cboxTalkaround;
        private System.Windows.Forms.ComboBox cboxAlarmType;
        private System.Windows.Forms.ComboBox cboxClock1;
        private System.Windows.Forms.ComboBox cboxClock2;
        private System.Windows.Forms.ComboBox cboxClock3;
        private System.Windows.Forms.ComboBox cboxClock4;
        private System.Windows.Forms.ComboBox cboxHighTemp;
        private System.Windows.Forms.ComboBox cboxLowTemp;
        private System.Windows.Forms.ComboBox cboxTXPri;
        private System.Windows.Forms.ComboBox cboxMainPTT;
        private System.Windows.Forms.ComboBox cboxStep;
        private System.Windows.Forms.ComboBox cboxStandbyRange;
        private System.Windows.Forms.ComboBox cboxMainRange;
        private System.Windows.Forms.ComboBox cboxWorkModeA;
        private System.Windows.Forms.ComboBox cboxWorkModeB;
        private System.Windows.Forms.ComboBox cboxDisModeA;
        private System.Windows.Forms.ComboBox cboxDisModeB;
        private System.Windows.Forms.ComboBox cboxLock1;
        private System.Windows.Forms.ComboBox cboxLock2;
        private System.Windows.Forms.ComboBox cboxLock3;
        private System.Windows.Forms.ComboBox cboxLock4;
        private System.Windows.Forms.ComboBox cboxScanDir;
        private System.Windows.Forms.ComboBox cboxScanMode;
        private System.Windows.Forms.ComboBox cboxScanReturn;
        private System.Windows.Forms.ComboBox cboxScanDwell;
        private System.Windows.Forms.ComboBox cboxVoiceDet;
        private System.Windows.Forms.ComboBox cboxRSSIDet;
        private System.Windows.Forms.ComboBox cboxP1S;
        private System.Windows.Forms.ComboBox cboxP1L;
        private System.Windows.Forms.ComboBox cboxP2S;
        private System.Windows.Forms.ComboBox cboxP2L;
        private System.Windows.Forms.ComboBox cboxP3S;
        private System.Windows.Forms.ComboBox cboxP3L;
        private System.Windows.Forms.ComboBox cboxKey0;
        private System.Windows.Forms.ComboBox cboxKey1;
        private System.Windows.Forms.ComboBox cboxKey2;
        private System.Windows.Forms.ComboBox cboxKey3;
        private System.Windows.Forms.ComboBox cboxKey4;
        private System.Windows.Forms.ComboBox cboxKey5;
        private System.Windows.Forms.ComboBox cboxKey6;
        private System.Windows.Forms.ComboBox cboxKey7;
        private System.Windows.Forms.ComboBox cboxKey8;
        private System.Windows.Forms.ComboBox cboxKey9;
        private System.Windows.Forms.ComboBox cboxGPS;
        private System.Windows.Forms.ComboBox cboxGPSBaud;
        private System.Windows.Forms.ComboBox cboxUTC;
        private System.Windows.Forms.ComboBox cboxTXStartBeep;
        private System.Windows.Forms.ComboBox cboxRogerBeep;
        private System.Windows.Forms.ComboBox cboxVOX;
        private System.Windows.Forms.ComboBox cboxVOXDelay;
        private System.Windows.Forms.ComboBox cboxDetectRange;
        private System.Windows.Forms.ComboBox cboxRelayDelay;
        private System.Windows.Forms.ComboBox cboxSendDelay;
        private System.Windows.Forms.ComboBox cboxSendDuration;
        private System.Windows.Forms.ComboBox cboxSendInterval;
        private System.Windows.Forms.ComboBox cboxSendMode;
        private System.Windows.Forms.ComboBox cboxSendSelect;
        private System.Windows.Forms.ComboBox cboxDTMFDis;
        private System.Windows.Forms.ComboBox cboxRemote;
        private System.Windows.Forms.ComboBox cboxCalTime;
        private System.Windows.Forms.ComboBox cboxRecord;
        private System.Windows.Forms.ComboBox cboxTXRecord;
        private System.Windows.Forms.ComboBox cboxRXRecord;
        private System.Windows.Forms.ComboBox cboxFMMode;
        private System.Windows.Forms.ComboBox cboxFMStandby;
        private System.Windows.Forms.ComboBox cboxFMScan;
    }
}
