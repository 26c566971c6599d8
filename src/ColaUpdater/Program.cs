/*
 * Starts the updater by running UpdaterForm as the main window on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace ColaUpdater
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new UpdaterForm());
        }
    }
}
