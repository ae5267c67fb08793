/*
 * Four axis directions shared by player movement and bullet travel.
 */
namespace Ultrasupermegablaster
{
    internal enum Direction
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3
    }
}
