namespace Common
{
    /// <summary>
    /// Playable races. Max is their count (the skill tables are indexed by it, Humans at 0); NONE
    /// is for objects of no race. The names after it are the other spellings files give the same
    /// races, each worked out from its file: the H/B/C letters and race paths beside it, the zone's
    /// spawn points, the shield colours the skill effects share with Humans and Borguzands, the race
    /// colours the map, events and descriptions agree on (green, red, light blue), and the order of
    /// the effect families. ToString may give any spelling of a race; CommonUtils.RaceName gives
    /// its own name.
    /// </summary>
    public enum Race : byte
    {
        Humans = 0,
        Borguzands = 1,
        Criptizoids = 2,
        Max = 3,
        NONE,
        HUMANS = Humans,
        BORGUZANDS_ = Borguzands,
        CRIPTIZIDS = Criptizoids,
        Human = Humans,
        Borguzand = Borguzands,
        Criptizoid = Criptizoids,
        Other = NONE,
        human = Humans,
        boesemann = Borguzands,
        borguzand = Criptizoids,
        Neutral = NONE,
        Empire = Borguzands,
        Federation = Humans,
        Pirates = Criptizoids,
        Protoss = Borguzands,
        Terran = Humans,
        Mecha = Borguzands,
        Insectoid = Criptizoids,
        person = Humans,
        merc = Criptizoids,
        thron = Borguzands,
        FREESPACE = Humans,
        POLICY = Criptizoids,
        BORDERS = Borguzands,
        Humanos = Humans,
        Garthog = Borguzands,
        Mantids = Criptizoids,
        Not = NONE
    }
}
