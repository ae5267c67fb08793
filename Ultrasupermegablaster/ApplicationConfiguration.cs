using System.Windows.Forms;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// Stands in for the class that newer Windows Forms SDKs generate; on net48 it applies the
    /// same defaults by hand.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
