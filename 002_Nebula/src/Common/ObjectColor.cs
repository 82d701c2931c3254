namespace Common
{
    /// <summary>
    /// Quality colour of an inventory object; NONE is the plain (white) quality.
    /// </summary>
    public enum ObjectColor : byte
    {
        NONE,
        GREEN,
        BLUE,
        YELLOW,
        ORANGE
    }
}
