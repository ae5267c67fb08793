using System.Drawing;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// An enemy dies on the third hit, since each bullet hit takes one point of Health.
    /// </summary>
    internal class Enemy : GameFigure
    {
        // Eigenschaften--------------
        /// <summary>
        /// No lower bound is kept, so Health can go below zero.
        /// </summary>
        public int Health { get; set; } = 3;




        // Konstruktor----------------
        public Enemy(int x, int y) : base(x, y, Color.OrangeRed, new Size(35, 35))
        {

        }
    }
}
