namespace Ultrasupermegablaster
{
    internal enum Direction
    {
        /// <summary>
        /// Bullets and players use these four values to choose their axis and sign.
        /// </summary>
        Up, Down, Left, Right
    }
}
