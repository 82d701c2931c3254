namespace Common
{
    /// <summary>
    /// Playable races; NONE for objects of no race. Max is the count of the values before it; the
    /// spellings after Max are the other names the code gives races, each a value of its own.
    /// </summary>
    public enum Race : byte
    {
        NONE = 0,
        Humans = 1,
        Borguzands = 2,
        Criptizoids = 3,
        Max,
        HUMANS,
        BORGUZANDS_,
        CRIPTIZIDS,
        Human,
        Borguzand,
        Criptizoid,
        Other,
        human,
        boesemann,
        borguzand,
        Neutral,
        Empire,
        Federation,
        Pirates,
        Protoss,
        Terran,
        Mecha,
        Insectoid,
        person,
        merc,
        thron,
        FREESPACE,
        POLICY,
        BORDERS,
        Humanos,
        Garthog,
        Mantids,
        Not
    }
}
