/*
 * Drives the serial exchange with a radio. The click handlers prepare passwords or buffers.
 * StartComm then opens the port, resets the shared counters, picks a state and sends bufCmdStart.
 * From then on, each chunk that Comm_DataReceived reads is handed to RecvDataOperation, which acts
 * by flgComState. State 2 reads 181 flash blocks into bufCFG, bufAll, bufZone and bufFM. State 3
 * checks the password and writes those regions back, optionally followed by the start picture.
 * States 5 and 6 send the start picture or the picture pack alone, one 1 KB block per single-byte
 * 0x06 answer. Each exchange is a strict request-reply chain: the next frame goes out only from
 * the handler of the previous reply. The fields below are shared between the UI thread and the
 * port's event thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.IO.Ports;
using System.Threading;
using System.Text;

namespace DM550_NOLCD
{
    public partial class MainForm : Form
    {
        // The state of one exchange with the radio, as RecvDataOperation walks it.
        public byte[] bufSend = new byte[0x404];
        /// <summary>
        /// Assembles one reply, with cntRecv counting the bytes in it so far. 0x404 = 1028 bytes
        /// fits the longest frame: a command byte, a two-byte block number, 1024 data bytes and a
        /// checksum byte.
        /// </summary>
        public byte[] bufRecv = new byte[0x404];
        /// <summary>
        /// Twelve-byte passwords built by SetPassword. bufOld is matched against the radio's
        /// password, and bufNew replaces it when flgChangePW is set.
        /// </summary>
        public byte[] bufOld = new byte[12];
        public byte[] bufNew = new byte[12];
        /// <summary>
        /// Sent by StartComm to begin each exchange. bufCmdEnd is sent when an exchange finishes or
        /// a password does not match.
        /// </summary>
        public byte[] bufCmdStart = { 0x34, 0x52, 0x05, 0x10, 0x9B };
        public byte[] bufCmdEnd = { 0x34, 0x52, 0x05, 0xEE, 0x79 };
        /// <summary>
        /// Holds 152 blocks of 1024 bytes. State 6 sends all 152, so the whole buffer goes to the
        /// radio whatever the loaded pack's size.
        /// </summary>
        public byte[] bufPack = new byte[152 * 1024];
        /// <summary>
        /// Chooses the branch of RecvDataOperation: 2 read, 3 write, 5 start picture alone, 6
        /// picture pack.
        /// </summary>
        public int flgComState = 0;
        public int cntRecv = 0;
        /// <summary>
        /// Bytes the current reply should have: 1 while a single-byte answer is awaited, 0x404
        /// while a data block is. Comm_DataReceived never reads past it, so bytes of a later reply
        /// stay in the port's buffer.
        /// </summary>
        public int ASKLenth = 1;
        /// <summary>
        /// Position in the read or write sequence. In state 2 it is the radio's flash block number;
        /// in state 3 it is a running frame count that picks the region and command.
        /// </summary>
        public int addrFlash = 0;
        /// <summary>
        /// Frames moved so far; a full read ends at 181.
        /// </summary>
        public int cntProgress = 0;
        /// <summary>
        /// Frames a write sends: 181 settings blocks, or 221 when the 40 start-picture blocks
        /// follow.
        /// </summary>
        public int maxWriteProgress = 181;
        /// <summary>
        /// Next block to send in states 5 and 6; after each send it equals the number of blocks
        /// sent.
        /// </summary>
        public int WriteAddr = 0;
        /// <summary>
        /// In state 3, true until the radio's block 0 has been read back. While true, a 0x06 answer
        /// starts that read instead of advancing to the next block.
        /// </summary>
        public bool flgWriteASK = false;
        /// <summary>
        /// Set when a read or write reaches its end; StartComm does not clear it.
        /// </summary>
        public bool flgCommCompleted = false;
        public bool flgCloseWrite = false;
        /// <summary>
        /// When set, the write puts bufNew into the first 12 bytes of block 0. Otherwise the
        /// password read from the radio is written back unchanged.
        /// </summary>
        public bool flgChangePW = false;
        public bool flagFollowPic = false;
        public bool flagFollow2 = false;
        public bool flgPicLoaded = false;
        public bool flgPackLoaded = false;
        public FormRead FormRead;
        public FormWrite FormWrite;

        /// <summary>
        /// Runs on the serial port's event thread, which is why RecvDataOperation reaches the UI
        /// only through Invoke. It reads only as many bytes as are both waiting and still missing
        /// from the expected reply. For example, with ASKLenth 0x404, 600 bytes already in and 1000
        /// waiting, only 428 are read.
        /// </summary>
        private void Comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            cntRecv += Comm.Read(bufRecv, cntRecv, Math.Min(Comm.BytesToRead, ASKLenth - cntRecv));
            // Called after every read, so RecvDataOperation must cope with a frame that is not yet
            // complete.
            RecvDataOperation();
        }

        /// <summary>
        /// A password as the radio keeps it: the text's ASCII bytes, at most 12, padded with 0xFF.
        /// </summary>
        public void SetPassword(byte[] buf, string text)
        {
            // Encoding.ASCII turns any non-ASCII character into '?', and text past 12 bytes is
            // cut. For example, "1234" becomes 0x31 0x32 0x33 0x34 followed by eight 0xFF, and
            // empty text gives twelve 0xFF.
            byte[] b = Encoding.ASCII.GetBytes(text);
            Memset(buf, 0, 12, 0xFF);
            Arraycpy(buf, b, 0, 0, Math.Min(b.Length, 12));
        }

        /// <summary>
        /// Opens the chosen port (115200 8N1), starts exchange state and sends bufCmdStart. A port
        /// that cannot be opened shows the exception's message and returns false.
        /// </summary>
        private bool StartComm(int state)
        {
            try
            {
                // Setting the name or opening fails on a port that is already open. A second start
                // while an exchange runs therefore ends in the message box and leaves that
                // exchange's state alone.
                Comm.PortName = cboxCom.Text;
                Comm.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            // State and counters are set before the handler is attached and the start command
            // written, because the radio's answer can arrive on the port's thread as soon as the
            // write is done. ASKLenth is 1 because the first answer expected is a single byte.
            flgComState = state;
            cntRecv = 0;
            cntProgress = 0;
            addrFlash = 0;
            WriteAddr = 0;
            ASKLenth = 1;
            Comm.ReceivedBytesThreshold = 1;
            // Removing first keeps the handler attached exactly once however often StartComm runs;
            // removing a handler that is not attached does nothing.
            Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
            Comm.DataReceived += new SerialDataReceivedEventHandler(Comm_DataReceived);
            Comm.Write(bufCmdStart, 0, bufCmdStart.Length);
            return true;
        }

        /// <summary>
        /// The password must be in bufOld before the port opens, since the handler compares it with
        /// block 8 as soon as that arrives. The progress form is made only once the port is open;
        /// 181 is the number of 0x404 frames a read takes.
        /// </summary>
        private void mbtnRead_Click(object sender, EventArgs e)
        {
            SetPassword(bufOld, txtOld.Text);
            if (!StartComm(2)) return;
            FormRead = new FormRead(this, 181);
            FormRead.Show(this);
        }

        /// <summary>
        /// Everything the write uses is settled before StartComm: both passwords, whether to change
        /// the password, the Save and PanelToData calls, and whether the start picture follows. The
        /// picture follows only when one was loaded and the box is ticked. flgWriteASK true makes
        /// the first 0x06 begin by reading the radio's blocks 0 and 8 before anything is written.
        /// </summary>
        private void mbtnWrite_Click(object sender, EventArgs e)
        {
            SetPassword(bufOld, txtOld.Text);
            SetPassword(bufNew, txtNew.Text);
            flgChangePW = chboxNewPW.Checked;
            SaveAllChannel();
            SaveVFO(0);
            SaveVFO(1);
            PanelToData();
            flagFollowPic = flgPicLoaded && chboxStartPIC.Checked;
            flagFollow2 = false;
            maxWriteProgress = flagFollowPic ? 221 : 181;
            flgWriteASK = true;
            flgCloseWrite = true;
            if (!StartComm(3)) return;
            FormWrite = new FormWrite(this);
            FormWrite.Show(this);
        }

        /// <summary>
        /// flgLanguage 0 and 1 choose the first two texts; every other value, including -1, shows
        /// the English one.
        /// </summary>
        private void ShowMessage(string simplified, string traditional, string english)
        {
            if (flgLanguage == 0) MessageBox.Show(simplified);
            else if (flgLanguage == 1) MessageBox.Show(traditional);
            else MessageBox.Show(english);
        }

        private void btnOpenPic_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK) LoadStartPic(dialog.FileName);
        }

        /// <summary>
        /// Scales a picture to 160 x 128 and keeps it in bufStartPic, two bytes a pixel, little-endian,
        /// blue in the top 5 bits, green in 6, red in the low 5.
        /// </summary>
        public void LoadStartPic(string file)
        {
            // DrawImage into the fixed 160 x 128 bitmap stretches the picture to fill it without
            // keeping its aspect ratio.
            Bitmap pic = new Bitmap(160, 128);
            using (Image image = Image.FromFile(file))
            using (Graphics g = Graphics.FromImage(pic))
                g.DrawImage(image, 0, 0, 160, 128);
            // Pixel (x, y) lands at byte (y * 160 + x) * 2. The picture thus takes 160 * 128 * 2 =
            // 40960 bytes, the 40 blocks of 1024 that state 5 and the write's picture tail send.
            for (int y = 0; y < 128; y++)
            {
                for (int x = 0; x < 160; x++)
                {
                    Color c = pic.GetPixel(x, y);
                    // Worked: pure red (255, 0, 0) gives 0x001F and pure blue 0xF800. The low bits
                    // of each channel are dropped.
                    SetInt16Data(bufStartPic, (y * 160 + x) * 2, (c.B >> 3) << 11 | (c.G >> 2) << 5 | c.R >> 3);
                }
            }
            pictureBox1.Image = pic;
            // Lets BtnWritePIC1_Click and mbtnWrite_Click send the picture.
            flgPicLoaded = true;
        }

        private void btnOpenPack_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == DialogResult.OK) LoadPicPack(dialog.FileName);
        }

        // The pack's bytes as they are, the rest 0xFF; a file longer than the pack is refused.
        public void LoadPicPack(string file)
        {
            byte[] data = File.ReadAllBytes(file);
            // A file of exactly 152 * 1024 = 155648 bytes is accepted. One byte more is refused,
            // and the previously loaded pack is kept.
            if (data.Length > bufPack.Length)
            {
                ShowMessage("文件太大！", "檔案太大！", "File too large!");
                return;
            }
            // Cleared first so a short pack does not leave bytes of an earlier one in the tail,
            // which state 6 still sends.
            Memset(bufPack, 0, bufPack.Length, 0xFF);
            Arraycpy(bufPack, data, 0, 0, data.Length);
            flgPackLoaded = true;
        }

        private void BtnWritePIC1_Click(object sender, EventArgs e)
        {
            if (!flgPicLoaded)
            {
                ShowMessage("请先打开图片！", "請先打開圖片！", "Open a picture first!");
                return;
            }
            // Disabled while the transfer runs. RecvDataOperation enables it again when state 5
            // finishes or gets an answer other than 0x06, and the next line does so at once if the
            // port did not open, since no answer will come.
            BtnWritePIC1.Enabled = false;
            if (!StartComm(5)) BtnWritePIC1.Enabled = true;
        }

        private void BtnWritePIC2_Click(object sender, EventArgs e)
        {
            if (!flgPackLoaded)
            {
                ShowMessage("请先打开图片包！", "請先打開圖片包！", "Open a picture pack first!");
                return;
            }
            BtnWritePIC2.Enabled = false;
            if (!StartComm(6)) BtnWritePIC2.Enabled = true;
        }

        /// <summary>
        /// Sends block WriteAddr of bufStartPic (FillPIC1) or of the picture pack (FillPIC2).
        /// </summary>
        public void FillPIC1()
        {
            SendPicBlock(0x9A, bufStartPic);
        }

        public void FillPIC2()
        {
            SendPicBlock(0x9B, bufPack);
        }

        /// <summary>
        /// Builds one 0x404-byte frame: the command, the block number high byte then low byte, 1024
        /// bytes from pic at WriteAddr * 1024, then the ArraySum of the first 0x403 bytes. For
        /// example, WriteAddr 39 gives bytes 0x00 0x27 and copies from offset 39936, the last block
        /// of the start picture. RecvDataOperation keeps WriteAddr below 40 or 152.
        /// </summary>
        private void SendPicBlock(byte cmd, byte[] pic)
        {
            bufSend[0] = cmd;
            bufSend[1] = (byte)((WriteAddr >> 8) & 0xFF);
            bufSend[2] = (byte)(WriteAddr & 0xFF);
            Arraycpy(bufSend, pic, 3, WriteAddr * 1024, 1024);
            bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
            Comm.Write(bufSend, 0, 0x404);
        }

        /// <summary>
        /// Only the first byte, cntRecv and the current state decide what happens, so a data frame
        /// is acted on only once it has its full length. A call with a partial frame falls through
        /// and waits for more. Message boxes and form changes go through Invoke, which blocks this
        /// thread until the UI has run them.
        /// </summary>
        public void RecvDataOperation()
        {
            int i;
            switch (flgComState)
            {
                case 2:
                    // A first byte of 0x52 is let through because a 0x404 frame may arrive in
                    // pieces, and its first byte alone is not an error. Any first byte other than
                    // 0x06 or 0x52 ends the exchange without sending bufCmdEnd.
                    if (bufRecv[0] != 0x06 && bufRecv[0] != 0x52 && cntRecv == 1)
                    {
                        cntRecv = 0;
                        this.Invoke(new EventHandler(delegate
                        {
                            if (flgLanguage == 0) MessageBox.Show("通信错误！");
                            else if (flgLanguage == 1) MessageBox.Show("通信錯誤！");
                            else MessageBox.Show("Communication Error!");
                        }));
                       
                        Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                        Comm.Close();
                        return;
                    }
                    // Answer to bufCmdStart: the read starts with block 8. A read request is four
                    // bytes: 0x52, the block number high then low, and the low byte of the sum of
                    // those three. For block 8 that is 0x52 0x00 0x08 0x5A.
                    if (bufRecv[0] == 0x06 && cntRecv == 1)
                    {
                        cntRecv = 0;
                        flgWriteASK = false;
                        addrFlash = 0;
                        
                        bufSend[0] = 0x52;
                        bufSend[1] = 0;
                        bufSend[2] = 8;
                        bufSend[3] = (byte)((bufSend[0] + bufSend[1] + bufSend[2]) & 0xFF);
                        ASKLenth = 0x404;
                        Comm.ReceivedBytesThreshold = 0x404;
                        Comm.Write(bufSend, 0, 4);
                        return;
                    }
                    else if(bufRecv[0]==0x52 && cntRecv == 0x404)
                    {
                        // cntProgress counts every complete frame, block 8 included, so a full
                        // read ends at 181.
                        cntRecv = 0;
                        cntProgress++;
                        if (bufRecv[0x403] != ArraySum(bufRecv, 0, 0x403))
                        {

                            // A bad checksum closes the port without bufCmdEnd. Blocks already
                            // stored stay in the buffers, and DataToPanel is not run.
                            this.Invoke(new EventHandler(delegate
                            {
                                if (flgLanguage == 0) MessageBox.Show("数据校验出错！");
                                else if (flgLanguage == 1) MessageBox.Show("數據校驗出錯！");
                                else MessageBox.Show("Data Error!");
                            }));
                            Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                            Comm.Close();
                            return;
                        }
                        // Block 8 is recognised by the number echoed in bytes 1 and 2; every other
                        // block is filed by addrFlash, the number last requested. Its first 12
                        // data bytes must equal bufOld exactly.
                        if (bufRecv[1] == 0x00 && bufRecv[2] == 0x08)
                        {
                            if (!ArrayCompare(bufOld, 0, bufRecv, 3, 12))
                            {
                                // The handler is removed before bufCmdEnd goes out, so nothing the
                                // radio sends afterwards is processed.
                                Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                                Comm.Write(bufCmdEnd, 0, bufCmdEnd.Length);
                                
                                this.Invoke(new EventHandler(delegate
                                {

                                    if (flgLanguage == 0) MessageBox.Show("密码错误！");
                                    else if (flgLanguage == 1) MessageBox.Show("密碼錯誤！");
                                    else MessageBox.Show("Password Error!");
                                }));
                                Thread.Sleep(10);
                               
                                Comm.Close();
                                return;
                            }
                            // Block 8 fills the first KB of bufCFG, and the read continues at
                            // block 9.
                            for (i = 0; i < 1024; i++)
                            {
                                bufCFG[i] = bufRecv[3 + i];
                            }
                            addrFlash = 9;
                            bufSend[0] = 0x52;
                            bufSend[1] = (byte)((addrFlash >> 8) & 0xFF);
                            bufSend[2] = (byte)((addrFlash >> 0) & 0xFF);
                            bufSend[3] = (byte)((bufSend[0] + bufSend[1] + bufSend[2]) & 0xFF);
                            ASKLenth = 0x404;
                            Comm.ReceivedBytesThreshold = 0x404;
                            Comm.Write(bufSend, 0, 4);

                            return;
                        }
                        // Where each block goes: 9–11 to bufCFG at (addrFlash - 8) KB, 16–63 to
                        // bufAll at (addrFlash - 16) KB, 112–239 to bufZone at (addrFlash - 112)
                        // KB, and 856 to the start of bufFM. For example, block 120 lands at
                        // bufZone offset 8192.
                        if (addrFlash < 12)
                        {
                            for (i = 0; i < 1024; i++)
                            {
                                bufCFG[(addrFlash - 8) * 1024 + i] = bufRecv[3 + i];
                            }
                        }
                        else if (addrFlash < 64)
                        {
                            for (i = 0; i < 1024; i++)
                            {
                                bufAll[(addrFlash - 16) * 1024 + i] = bufRecv[3 + i];
                            }
                        }
                        else if (addrFlash < 240)
                        {
                            for (i = 0; i < 1024; i++)
                            {
                                bufZone[(addrFlash - 112) * 1024 + i] = bufRecv[3 + i];
                            }
                        }
                        else if (addrFlash == 856)
                        {
                            for (i = 0; i < 1024; i++)
                            {
                                bufFM[(addrFlash - 856) * 1024 + i] = bufRecv[3 + i];
                            }
                        }
                        // Blocks 12–15, 64–111 and 240–855 are skipped: after 11 comes 16, after
                        // 63 comes 112, after 239 comes 856. That makes 4 + 48 + 128 + 1 = 181
                        // blocks, and 856 is followed by 857, which ends the read.
                        if (addrFlash == 11)
                        {
                            addrFlash = 16;
                        }
                        else if (addrFlash == 63)
                        {
                            addrFlash = 112;
                        }
                        else if (addrFlash == 239)
                        {
                            addrFlash = 856;
                        }
                        else
                            addrFlash++;
                        // Invoke waits for the message box to be dismissed, so the port closes
                        // only after that and the further 150 ms pause.
                        if (addrFlash >= 857)
                        {
                           
                            Comm.Write(bufCmdEnd, 0, bufCmdEnd.Length);
                            flgCommCompleted = true;
                            this.Invoke(new EventHandler(delegate
                            {
                                FormRead.labread.Visible = true;
                                DataToPanel(true);
                                if (flgLanguage == 0) MessageBox.Show("读频完成！");
                                else if (flgLanguage == 1) MessageBox.Show("讀頻完成！");
                                else MessageBox.Show("Completed!");
                                FormRead.Close();
                            }));
                            Thread.Sleep(150);
                            
                            Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                            Comm.Close();
                            break;
                        }
                        // Request for the next block; for example, block 856 = 0x358 gives 0x52
                        // 0x03 0x58 0xAD.
                        bufSend[0] = 0x52;
                        bufSend[1] = (byte)((addrFlash >> 8) & 0xFF);
                        bufSend[2] = (byte)((addrFlash >> 0) & 0xFF);
                        bufSend[3] = (byte)((bufSend[0] + bufSend[1] + bufSend[2]) & 0xFF);
                        ASKLenth = 0x404;
                        Comm.ReceivedBytesThreshold = 0x404;
                        Comm.Write(bufSend, 0, 4);
                        return;
                    }
                    break;

                // Write sequence: after bufCmdStart the radio's blocks 0 and 8 are read and the
                // password checked. The regions then go out one frame per 0x06: 0x90 for 4 bufCFG
                // blocks, 0x91 for 48 bufAll blocks, 0x92 for 128 bufZone blocks, 0x99 for one
                // bufFM block, and 0x9A for 40 start-picture blocks when flagFollowPic is set.
                // Each command numbers its blocks from 0 within its own region, unlike the flash
                // numbers used when reading.
                case 3:
                    {
                        if (bufRecv[0] != 0x06 && bufRecv[0] != 0x52 && cntRecv == 1)
                        {
                            cntRecv = 0;
                            this.Invoke(new EventHandler(delegate
                            {
                                if (flgLanguage == 0) MessageBox.Show("通信错误！");
                                else if (flgLanguage == 1) MessageBox.Show("通信錯誤！");
                                else MessageBox.Show("Communication Error!");
                            }));
                            
                            Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                            Comm.Close();
                            return;
                        }
                        // A 0x06 here answers either bufCmdStart (flgWriteASK still true) or the
                        // block frame just sent.
                        if (bufRecv[0] == 0x06 && cntRecv == 1)
                        {
                            cntRecv = 0;
                            if (flgWriteASK)
                            {
                                addrFlash = 0;
                                // Request for block 0; its checksum is 0x52 + 0x00 = 0x52.
                                bufSend[0] = 0x52;
                                bufSend[1] = 0;
                                bufSend[2] = (byte)addrFlash;
                                bufSend[3] = (byte)(bufSend[0] + bufSend[2]);
                                ASKLenth = 0x404;
                                Comm.ReceivedBytesThreshold = 0x404;
                                Comm.Write(bufSend, 0, 4);
                            }
                            else
                            {
                                // Block 0 of bufCFG was sent with the block-8 reply, so the first
                                // 0x06 after it moves addrFlash to 1. For example, addrFlash 100
                                // sends 0x92 block 48 from bufZone offset 49152.
                                addrFlash++;
                                if (addrFlash < 4)
                                {
                                    bufSend[0] = 0x90;
                                    bufSend[1] = (byte)((addrFlash >> 8) & 0xFF);
                                    bufSend[2] = (byte)((addrFlash >> 0) & 0xFF);
                                    for (i = 0; i < 1024; i++)
                                    {
                                        bufSend[3 + i] = bufCFG[addrFlash * 1024 + i];
                                    }
                                    bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
                                    // After a block, the radio answers with one byte, so the
                                    // expected length drops back to 1.
                                    ASKLenth = 1;
                                    Comm.ReceivedBytesThreshold = 1;
                                    cntProgress++;
                                    Comm.Write(bufSend, 0, 0x404);
                                }
                                else if (addrFlash < 52)
                                {
                                    bufSend[0] = 0x91;
                                    bufSend[1] = (byte)(((addrFlash - 4) >> 8) & 0xFF);
                                    bufSend[2] = (byte)(((addrFlash - 4) >> 0) & 0xFF);
                                    for (i = 0; i < 1024; i++)
                                    {
                                        bufSend[3 + i] = bufAll[(addrFlash - 4) * 1024 + i];
                                    }
                                    bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
                                    ASKLenth = 1;
                                    Comm.ReceivedBytesThreshold = 1;
                                    cntProgress++;
                                    Comm.Write(bufSend, 0, 0x404);
                                }
                                else if (addrFlash < 180)
                                {
                                    bufSend[0] = 0x92;
                                    bufSend[1] = (byte)(((addrFlash - 52) >> 8) & 0xFF);
                                    bufSend[2] = (byte)(((addrFlash - 52) >> 0) & 0xFF);
                                    for (i = 0; i < 1024; i++)
                                    {
                                        bufSend[3 + i] = bufZone[(addrFlash - 52) * 1024 + i];
                                    }
                                    bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
                                    ASKLenth = 1;
                                    Comm.ReceivedBytesThreshold = 1;
                                    cntProgress++;
                                    Comm.Write(bufSend, 0, 0x404);
                                }
                                else if (addrFlash == 180)
                                {
                                    bufSend[0] = 0x99;
                                    bufSend[1] = (byte)(((addrFlash - 180) >> 8) & 0xFF);
                                    bufSend[2] = (byte)(((addrFlash - 180) >> 0) & 0xFF);
                                    for (i = 0; i < 1024; i++)
                                    {
                                        bufSend[3 + i] = bufFM[(addrFlash - 180) * 1024 + i];
                                    }
                                    bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
                                    ASKLenth = 1;
                                    Comm.ReceivedBytesThreshold = 1;
                                    cntProgress++;
                                    Comm.Write(bufSend, 0, 0x404);
                                }
                                else if (flagFollowPic == true && addrFlash> 180 && addrFlash < 221)
                                {
                                    // Picture blocks 0–39 go out at addrFlash 181–220, with the
                                    // same command and data that state 5 sends.
                                    bufSend[0] = 0x9A;
                                    bufSend[1] = (byte)(((addrFlash - 181) >> 8) & 0xFF);
                                    bufSend[2] = (byte)(((addrFlash - 181) >> 0) & 0xFF);
                                    for (i = 0; i < 1024; i++)
                                    {
                                        bufSend[3 + i] = bufStartPic[(addrFlash - 181) * 1024 + i];
                                    }
                                    bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
                                    ASKLenth = 1;
                                    Comm.ReceivedBytesThreshold = 1;
                                    cntProgress++;
                                    Comm.Write(bufSend, 0, 0x404);
                                }
                                // Checked after the send attempt: at 181 without the picture, or
                                // at 221 with it, nothing was sent above and the write ends.
                                if ((flagFollowPic == false && flagFollow2 == false && addrFlash >= 181)||(flagFollowPic ==true && flagFollow2 == false && addrFlash >= 221))
                                {
                                    // The handler comes off before bufCmdEnd, so the radio's
                                    // answer to it is not handled. The port closes only after the
                                    // UI has shown the message.
                                    Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                                    Comm.Write(bufCmdEnd, 0, bufCmdEnd.Length);
                                    cntProgress = maxWriteProgress;
                                    Thread.Sleep(150);
                                    flgCommCompleted = true;
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        if (flgLanguage == 0) MessageBox.Show("写频完成！");
                                        else if (flgLanguage == 1) MessageBox.Show("寫頻完成！");
                                        else MessageBox.Show("Completed!");
                                        if (flgCloseWrite)
                                        {
                                            flgCloseWrite = true;
                                            FormWrite.Close();
                                        }
                                    }));
                                    Thread.Sleep(150);
                                    Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                                    Comm.Close();
                                    break;
                                }
                            }

                        }
                        else if (bufRecv[0] == 0x52 && cntRecv == 0x404)
                        {
                            cntRecv = 0;
                            if (bufRecv[0x403] != ArraySum(bufRecv, 0, 0x403))
                            {
                               
                                this.Invoke(new EventHandler(delegate
                                {
                                    if (flgLanguage == 0) MessageBox.Show("数据校验出错！");
                                    else if (flgLanguage == 1) MessageBox.Show("數據校驗出錯！");
                                    else MessageBox.Show("Data Error!");
                                }));
                                
                                Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                                Comm.Close();
                                return;
                            }
                            // The block-0 reply ends the flgWriteASK phase and leads on to the
                            // block-8 request.
                            if (bufRecv[1] == 0x00 && bufRecv[2] == 0x00)
                            {
                                flgWriteASK = false;
                                addrFlash = 0;
                                bufSend[0] = 0x52;
                                bufSend[1] = 0;
                                bufSend[2] = 8;
                                // Here & applies to the whole sum, since + binds tighter: 0x52 +
                                // 0x00 + 0x08 = 0x5A.
                                bufSend[3] = (byte)(bufSend[0] + bufSend[1] + bufSend[2] & 0xFF);
                                ASKLenth = 0x404;
                                Comm.ReceivedBytesThreshold = 0x404;
                                Comm.Write(bufSend, 0, 4);
                                
                                return;
                            }
                            if (bufRecv[1] == 0x00 && bufRecv[2] == 0x08)
                            {
                                // Same password test as in the read; a mismatch stops before
                                // anything is written.
                                if (!ArrayCompare(bufOld, 0, bufRecv, 3, 12))
                                {
                                    Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                                    Comm.Write(bufCmdEnd, 0, bufCmdEnd.Length);
                                    
                                    this.Invoke(new EventHandler(delegate
                                    {
                                        if (flgLanguage == 0) MessageBox.Show("密码错误！");
                                        else if (flgLanguage == 1) MessageBox.Show("密碼錯誤！");
                                        else MessageBox.Show("Password Error!");
                                    }));
                                    Thread.Sleep(10);
               
                                    Comm.Close();
                                    return;
                                }
                                // Block 0 of bufCFG goes first. Its first 12 bytes become bufNew
                                // when changing the password, or else the 12 bytes just read from
                                // the radio. Bytes 14 and 15 are set to 0xFF, and bytes 12 and 13
                                // keep bufCFG's value.
                                addrFlash = 0;
                                bufSend[0] = 0x90;
                                bufSend[1] = (byte)((addrFlash >> 8) & 0xFF);
                                bufSend[2] = (byte)((addrFlash >> 0) & 0xFF);
                                for (i = 0; i < 12; i++)
                                {
                                    if (flgChangePW == true)
                                        bufCFG[i] = bufNew[i];
                                    else
                                        bufCFG[i] = bufRecv[3 + i];
                                }
                                for (i = 14; i < 16; i++)
                                    bufCFG[i] = 0xFF;
                                for (i = 0; i < 1024; i++)
                                {
                                    bufSend[3 + i] = bufCFG[i];
                                }
                                bufSend[0x403] = ArraySum(bufSend, 0, 0x403);
                                ASKLenth = 1;
                                Comm.ReceivedBytesThreshold = 1;
                                cntProgress++;
                                Comm.Write(bufSend, 0, 0x404);
                                
                                return;
                            }
                        }
                        break;
                    }

                // Start picture alone: every read in this state is taken as an answer, with no
                // check of cntRecv. A 0x06 sends the next block and anything else stops. The first
                // 0x06 answers bufCmdStart and sends block 0, and the 0x06 after block 39
                // (WriteAddr 40) ends with bufCmdEnd.
                case 5:
                    if (bufRecv[0] == 0x06)
                    {
                        cntRecv = 0;
                        if (WriteAddr >= 40)
                        {
                            Comm.Write(bufCmdEnd, 0, bufCmdEnd.Length);
                            this.Invoke(new EventHandler(delegate
                            {
                                if (flgLanguage == 0) MessageBox.Show("写入完成！");
                                else if (flgLanguage == 1) MessageBox.Show("寫入完成！");
                                else MessageBox.Show("Completed!");
                                BtnWritePIC1.Enabled = true;
                            }));
                            Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                            Comm.Close();
                        }
                        else
                        {
                            FillPIC1();
                            WriteAddr++;
                            this.Invoke(new EventHandler(delegate
                            {
                                // Invoke runs this after the increment, so the label shows the
                                // number of blocks sent so far.
                                labCntPIC.Text = WriteAddr.ToString();
                            }));
                        }
                    }
                    else
                    {
                        cntRecv = 0;
                        this.Invoke(new EventHandler(delegate
                        {
                            if (flgLanguage == 0) MessageBox.Show("通信错误！");
                            else if (flgLanguage == 1) MessageBox.Show("通信錯誤！");
                            else MessageBox.Show("Communication Error!");
                            BtnWritePIC1.Enabled = true;
                        }));
                        Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                        Comm.Close();
                    }
                    break;

                // Same as state 5 but for the pack: 152 blocks, ending on the 0x06 after block
                // 151.
                case 6:
                    if (bufRecv[0] == 0x06)
                    {
                        cntRecv = 0;
                        if (WriteAddr >= 152)
                        {
                            Comm.Write(bufCmdEnd, 0, bufCmdEnd.Length);
                            this.Invoke(new EventHandler(delegate
                            {
                                if (flgLanguage == 0) MessageBox.Show("写入完成！");
                                else if (flgLanguage == 1) MessageBox.Show("寫入完成！");
                                else MessageBox.Show("Completed!");
                                BtnWritePIC2.Enabled = true;
                            }));
                            Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                            Comm.Close();
                        }
                        else
                        {
                            FillPIC2();
                            WriteAddr++;
                            this.Invoke(new EventHandler(delegate
                            {
                                labCntPIC2.Text = WriteAddr.ToString();
                            }));
                        }
                    }
                    else
                    {
                        cntRecv = 0;
                        this.Invoke(new EventHandler(delegate
                        {
                            if (flgLanguage == 0) MessageBox.Show("通信错误！");
                            else if (flgLanguage == 1) MessageBox.Show("通信錯誤！");
                            else MessageBox.Show("Communication Error!");
                            BtnWritePIC2.Enabled = true;
                        }));
                        Comm.DataReceived -= new SerialDataReceivedEventHandler(Comm_DataReceived);
                        Comm.Close();
                    }
                    break;
            }
        }
        private void PIC_BASIC_1_EN_Click(object sender, EventArgs e)
        {

        }

        private void mbtnLanguage_Click(object sender, EventArgs e)
        {

        }

        // The Language menu's items, in the order of flgLanguage; the choice is kept in the registry.
        private void mbtnLanguageItem_Click(object sender, EventArgs e)
        {
            // IndexOf gives -1 for an item not in this drop-down, which ShowMessage and
            // RecvDataOperation treat as English.
            flgLanguage = mbtnLanguage.DropDownItems.IndexOf((ToolStripItem)sender);
            SaveToRegistry(LanguageKey, flgLanguage.ToString());
            SetLanguageItems();
        }

        private void numColor_ValueChanged(object sender, EventArgs e)
        {
            // The decimal Value is cast to int, dropping any fraction.
            ChangeColor((int)numColor.Value);
        }


    }
}
