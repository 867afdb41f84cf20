/*
 * Declares two enumeration types in the game's namespace, neither of which lists any members.
 */
namespace BalloonAndApple
{
    public enum Direction
    {
    }

    public enum Balloncolor
    {
    }
}
