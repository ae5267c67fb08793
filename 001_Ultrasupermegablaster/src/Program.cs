using Ultrasupermegablaster;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// Runs one Form1 for the whole game; the process ends when it closes.
    /// </summary>
    internal static class Program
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
            // Initialization must run before the form is created so its settings apply.
            Application.Run(new Form1());
        }
    }
}
