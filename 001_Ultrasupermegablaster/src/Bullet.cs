namespace Ultrasupermegablaster
{
    /// <summary>
    /// A bullet keeps the direction it was given and moves Speed pixels along it on each MoveBullet
    /// call.
    /// </summary>
    internal class Bullet : GameFigure
    {
        public Direction Direction { get; }

        public void MoveBullet()
        {
            // No bounds check here, so a bullet can leave the field.
            switch (Direction)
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
