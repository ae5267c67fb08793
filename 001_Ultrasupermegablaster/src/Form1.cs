using System.Windows.Forms;

namespace Ultrasupermegablaster
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Static, so all figures share a single field size.
        /// </summary>
        public static int GameHeight;
        public static int GameWidth;
    }
}
