using System;
using System.Windows.Forms;

namespace WinFormsApp1
{
    internal class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.

            ApplicationConfiguration.Initialize();
            // Initialize has to run first because its settings must be in place before any window
            // is created.
            Application.Run(new frmMain());
        }
    }
}
