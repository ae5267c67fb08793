/*
 * Moves a player square one step per call, kept within its own half of the field. MovePlayer
 * shifts Shape by Speed, or by 10 while the speed effect is on, clamps it to the field edges and
 * the middle bar, then undoes the whole step if the new bounds overlap any obstacle or enemy.
 * Form1 calls it from its movement tick with that side's obstacles and every enemy, and reads and
 * writes Kills and IsSpeedActive.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ultrasupermegablaster
{
    internal class Player : GameFigure
    {
        // Eigenschaften-------------
        public int ID { get; private set; }
        /// <summary>
        /// Total kills so far, raised by Form1 and never reset; it is compared against the level
        /// thresholds in the form's Portal method.
        /// </summary>
        public int Kills { get; set; } = 0;
        public bool IsSpeedActive { get; set; } = false;



        // Konstruktor-----------------------
        public Player(int x, int y, int id) : base(x, y, id == 1 ? Color.Blue : Color.Green, new Size(40, 40)){ ID = id; }



        // Methoden--------------------------

        /// <summary>
        /// Spielerbewegung, Hindernisprüfung,
        /// Screen coordinates grow downward, so Up lowers Top and Left lowers Left.
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="playerNr"></param>
        /// <param name="obstacles"></param>
        /// <param name="enemies"></param>
        public void MovePlayer(Direction direction, int playerNr, List<Panel> obstacles, List<Enemy> enemies)
        {
            int moveSpeed = Speed;
            // The speed effect doubles the step from the default 5 to 10.
            if (IsSpeedActive)  moveSpeed = 10;

            // Saved so a blocked step can be undone as a whole.
            int oldLeft = Shape.Left;
            int oldTop = Shape.Top;

            if (direction == Direction.Up)
            {
                Shape.Top -= moveSpeed;

                if (Shape.Top < 0) Shape.Top = 0;
            }
            else if (direction == Direction.Down)
            {
                Shape.Top += moveSpeed;

                if (Shape.Top + Shape.Height > Form1.GameHeight)
                    Shape.Top = Form1.GameHeight - Shape.Height;
            }
            else if (direction == Direction.Left)
            {
                Shape.Left -= moveSpeed;

                if (playerNr == 2)
                {
                    // 1035 is the middle bar's right edge (960 + 75), so player 2 stays on the
                    // right half.
                    if (Shape.Left < Form1.GameWidth / 2 + 75)
                        Shape.Left = Form1.GameWidth / 2 + 75;
                }
                else
                {
                    if (Shape.Left < 0)
                        Shape.Left = 0;
                }
            }
            else
            {
                Shape.Left += moveSpeed;

                if (playerNr == 1)
                {
                    // 960 - 75 - 40 = 845 lets the 40-wide square end exactly at the bar's left
                    // edge at 885.
                    if (Shape.Left > Form1.GameWidth / 2 - 75 - 40)
                        Shape.Left = Form1.GameWidth / 2 - 75 - 40;
                }
                else
                {
                    if (Shape.Left + Shape.Width > Form1.GameWidth)
                        Shape.Left = Form1.GameWidth - Shape.Width;
                }
            }

            // Collision is checked after the clamp, and any overlap puts the player back at the
            // saved position instead of moving it part of the way.
            foreach (Panel obstacle in obstacles)
            { if (Shape.Bounds.IntersectsWith(obstacle.Bounds)) { Shape.Left = oldLeft; Shape.Top = oldTop; } }


            // All enemies on both halves block movement, so a player cannot step into an enemy.
            foreach (Enemy en in enemies)
            { if (Shape.Bounds.IntersectsWith(en.Shape.Bounds)) { Shape.Left = oldLeft; Shape.Top = oldTop; } }
        }
    }
}
