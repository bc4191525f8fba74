/*
 * Starts the Windows Forms application on an STA thread, turns on visual styles and GDI+ text
 * rendering, then runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;

namespace AMX710_New
{
    static class Program
    {
        /// <summary>
        /// Glowny punkt wejscia programu
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
