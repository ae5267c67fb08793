namespace Ultrasupermegablaster
{
    internal class GameFigure
    {
        /// <summary>
        /// Position is read and written through Shape's Top and Left, so Shape must be set before
        /// any move.
        /// </summary>
        public Panel Shape { get; set; }
        public int Speed { get; set; }
    }
}
