namespace Ultrasupermegablaster
{
    internal class Enemy : GameFigure
    {
        /// <summary>
        /// No lower bound is kept, so Health can go below zero.
        /// </summary>
        public int Health
        {
            get; set;
        } 
    }
}
