using System;
using System.Windows.Forms;

namespace ApplicationXRay
{
    internal static class Program
    {
        /// <summary>
        /// Runs the main window. The thread is a single-threaded apartment, which Windows Forms and the clipboard
        /// need.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Main());
        }
    }
}
