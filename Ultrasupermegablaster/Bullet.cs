using System.Drawing;

namespace Ultrasupermegablaster
{
    /// <summary>
    /// A projectile that keeps the direction it was fired in; it is removed by the form when it
    /// hits something or leaves the field.
    /// </summary>
    internal class Bullet : GameFigure
    {
        // Attribut-----------------------

        private Direction _direction;


        // Eigenschaften------------------
        public Direction Direction
        {
            get { return _direction; }
        }


        // Konstruktor--------------------
        public Bullet(int x, int y, Direction dir) : base(x, y, Color.Red, new Size(10, 10))
        {
            _direction = dir;
            // 15 pixels per bullet tick; with the 25 ms bullet timer that is 600 pixels per
            // second.
            Speed = 15;
        }




        // Methode--------------------
        public void MoveBullet()
        {
            // No bounds check here, so a bullet can leave the field.
            // Moves one Speed step per call along a single axis, so bullets never travel
            // diagonally.
            switch (_direction)
            {
                case Direction.Up:
                    Shape.Top -= Speed;
                    break;
                case Direction.Down:
                    Shape.Top += Speed;
                    break;
                case Direction.Left:
                    Shape.Left -= Speed;
                    break;
                case Direction.Right:
                    Shape.Left += Speed;
                    break;
            }
        }

    }
}
