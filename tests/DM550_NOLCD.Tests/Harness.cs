using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DM550_NOLCD;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DM550_NOLCD.Tests
{
    /// <summary>
    /// A MainForm shown as Program shows it, on the test's thread, which pumps its messages. A Windows
    /// Forms timer closes every message box and keeps its text in Messages.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        public readonly MainForm Form;
        public readonly List<string> Messages = new List<string>();
        readonly System.Windows.Forms.Timer boxes = new System.Windows.Forms.Timer();

        /// <summary>Stores the language first (English unless told), where null keeps the stored one.</summary>
        public Harness(string language = "2")
        {
            if (language != null)
                Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"software\" + MainForm.LanguageKey).SetValue(MainForm.LanguageKey, language);
            Form = new MainForm();
            boxes.Interval = 50;
            boxes.Tick += delegate
            {
                foreach (Form f in new ArrayList(Application.OpenForms))
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add((string)f.GetType().GetField("msgbox_text", Any).GetValue(f));
                        f.Close();
                    }
            };
            boxes.Start();
            Form.Show();
            Application.DoEvents();
        }

        public T Get<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, Any).GetValue(Form);
        }

        public object Call(string name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, Any).Invoke(Form, args);
        }

        public ListViewItem Row(string list, int row)
        {
            return Get<ListView>(list).Items[row];
        }

        /// <summary>Every text of a list's row, sub-item 0 first.</summary>
        public string[] Texts(string list, int row)
        {
            return Row(list, row).SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        /// <summary>Shows the list's page, selects the row and calls the list's click handler.</summary>
        public void Click(string list, int row)
        {
            Get<TabControl>("tabControl1").SelectedTab = (TabPage)Get<ListView>(list).Parent;
            Application.DoEvents();
            Row(list, row).Selected = true;
            Call(list + "_MouseClick", null, null);
        }

        /// <summary>Runs a menu handler against the stand-in radio and pumps until the port closes.</summary>
        public void Exchange(string handler, Radio radio, string password)
        {
            Get<ComboBox>("cboxCom").Text = radio.Port;
            Get<TextBox>("txtOld").Text = password;
            Call(handler, null, EventArgs.Empty);
            Pump(() => Messages.Count > 0 && !Get<System.IO.Ports.SerialPort>("Comm").IsOpen);
        }

        /// <summary>Pumps messages until the condition holds, failing after 30 s.</summary>
        public void Pump(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.ElapsedMilliseconds < 30000, "timed out; messages: " + string.Join(" | ", Messages));
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            boxes.Stop();
            foreach (Form f in new ArrayList(Application.OpenForms)) f.Close();
            Form.Dispose();
            Application.DoEvents();
        }
    }
}
