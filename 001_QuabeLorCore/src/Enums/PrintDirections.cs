/*
 * Four print directions, 0 to 3; opposite directions differ by two.
 */
namespace QuabeLor.Core.Enums
{
    public enum PrintDirections
    {
        LeftToRight = 0,
        BottomToTop = 1,
        RightToLeft = 2,
        TopToBottom = 3
    }
}
