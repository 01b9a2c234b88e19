/*
 * Turns double buffering of a ListView on or off by setting its non-public DoubleBuffered property
 * through reflection, as an extension method.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace DM550_NOLCD
{
    public static class DoubleBufferListView
    {
        public static void DoubleBufferedListView(this ListView lv, bool flag)
        {
            Type lvType = lv.GetType();
            PropertyInfo pi = lvType.GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(lv, flag, null);
        }
    }
}
