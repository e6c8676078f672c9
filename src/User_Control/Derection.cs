/*
 * Declares a public enum with two values, Left and Right.
 */
namespace IxreVio.User_Control
{
     public enum Derection
     {
         Left,
         Right
     }
}
