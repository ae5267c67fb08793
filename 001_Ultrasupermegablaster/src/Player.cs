using System.Collections.Generic;

namespace Ultrasupermegablaster
{
    internal partial class Player : GameFigure
    {
        public int ID { get; }
        public int Kills { get; set; }      
        public bool IsSpeedActive { get; set; }

        /// <summary>
        /// Screen coordinates grow downward, so Up lowers Top and Left lowers Left.
        /// </summary>
        public void MovePlayer(Direction direction, int playerNr, List<Panel> obstacles, List<Enemy> enemies)
        {
            // Speed is read once here, so one move is a single step of Speed pixels.
            int step = Speed;

            switch (direction)
            {
                case Direction.Up:
                    Shape.Top -= step;
                    break;
                case Direction.Down:
                    Shape.Top += step;
                    break;
                case Direction.Left:
                    Shape.Left -= step;
                    break;
                case Direction.Right:
                    Shape.Left += step;
                    break;
            }
            // Collisions are checked only after the shape has moved.
            CheckCollisions(obstacles, enemies);
        }        
    }
}
