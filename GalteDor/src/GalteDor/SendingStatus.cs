namespace GalteDor
{
    /// <summary>
    /// Image index of a recipient row while it is sent (failed rows use image 6).
    /// </summary>
    public enum SendingStatus
    {
        Waiting = 0,
        Active = 1,
        OK = 2
    }
}
