using System.Drawing;
using System.Windows.Forms;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// Base for every drawn object: one Panel as its shape and a step size per move.
    /// </summary>
    internal class GameFigure
    {
        // Eigenschaften--------------
        /// <summary>
        /// Position is read and written through Shape's Top and Left, so Shape must be set before
        /// any move.
        /// </summary>
        public Panel Shape { get; set; }
        /// <summary>
        /// Default step of 5 pixels; Bullet and the speed power-up override it.
        /// </summary>
        public int Speed { get; set; } = 5;



        // Konstruktoren--------------
        public GameFigure(int x, int y, Color color, Size size)
        {
            Shape = new Panel
            {
                Location = new Point(x, y),
                BackColor = color,
                Size = size
            };
        }
    }
}
