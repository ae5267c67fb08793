using System;
using System.Windows.Forms;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// Starts the application with the game form as its main window.
    /// </summary>
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            // Initialization must run before the form is created so its settings apply.
            ApplicationConfiguration.Initialize();
            // Blocks until the game window is closed.
            Application.Run(new Form1());
        }
    }
}
