namespace Common
{
    /// <summary>
    /// Playable races. Max is their count (the skill tables are indexed by it, Humans at 0); NONE
    /// is for objects of no race; the spellings after it are the other names the code gives races,
    /// each a value of its own.
    /// </summary>
    public enum Race : byte
    {
        Humans = 0,
        Borguzands = 1,
        Criptizoids = 2,
        Max = 3,
        NONE,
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
