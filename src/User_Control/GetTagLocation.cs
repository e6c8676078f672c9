/*
 * Declares two delegate types that return an int: one takes a Tag and an int, the other a double.
 */
namespace IxreVio.User_Control
{
    public delegate int GetTagLocationX(Tag tag, int value);
    public delegate int GetTagLocationY(double value);
}
