namespace Common
{
    /// <summary>
    /// Playable races; NONE for objects of no race. Max is the count of the values before it.
    /// </summary>
    public enum Race : byte
    {
        NONE = 0,
        Humans = 1,
        Borguzands = 2,
        Criptizoids = 3,
        Max
    }
}
