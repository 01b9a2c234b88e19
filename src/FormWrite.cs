using System;

namespace DM550_NOLCD
{
    /// <summary>
    /// The progress dialog of a write, out of maxWriteProgress. Closing it clears flgCloseWrite, so
    /// that the end of the write does not close it again.
    /// </summary>
    public class FormWrite : FormRead
    {
        public FormWrite(MainForm main) : base(main, main.maxWriteProgress)
        {
            Text = "Write";
            FormClosing += delegate { main.flgCloseWrite = false; };
        }
    }
}
