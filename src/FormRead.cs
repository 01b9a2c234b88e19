/*
 * Builds a fixed-size dialog whose timer copies main.cntProgress into the bar every 100 ms, so the
 * caller only has to advance that counter; closing the dialog stops the timer.
 */
using System;
using System.Windows.Forms;

namespace DM550_NOLCD
{
    /// <summary>
    /// The progress dialog of a read: its bar follows MainForm.cntProgress; labread shows at the end.
    /// </summary>
    public class FormRead : Form
    {
        public Label labread = new Label();
        private ProgressBar progressBar = new ProgressBar();
        private Timer timer = new Timer();

        public FormRead(MainForm main, int max)
        {
            Text = "Read";
            ClientSize = new System.Drawing.Size(320, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            progressBar.SetBounds(10, 10, 300, 23);
            progressBar.Maximum = max;
            labread.SetBounds(10, 42, 300, 20);
            labread.Text = "Completed";
            labread.Visible = false;
            Controls.Add(progressBar);
            Controls.Add(labread);
            timer.Interval = 100;
            // Capped at max because ProgressBar.Value throws above Maximum: with max 100 and
            // cntProgress 105 the bar shows 100.
            timer.Tick += delegate { progressBar.Value = Math.Min(main.cntProgress, max); };
            timer.Start();
            // Stops further ticks from setting the bar once the dialog is closed.
            FormClosed += delegate { timer.Stop(); };
        }
    }
}
