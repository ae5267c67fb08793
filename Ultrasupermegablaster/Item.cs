using System.Drawing;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// A gold 20-pixel pickup; the power-up it gives is only chosen when it is touched.
    /// </summary>
    internal class Item : GameFigure
    {
        // Konstruktoren--------------------

        /// <summary>
        /// Konstruktor für Item-Klasse
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public Item(int x, int y) : base(x, y, Color.Gold, new Size(20, 20)) { }
    }
}
