namespace IxreVio.User_Control
{
    /// <summary>
    /// A marker placed on a meter; only named by the GetTagLocationX callback, which nothing uses.
    /// </summary>
    public class Tag
    {
    }
}
