namespace Common
{
    /// <summary>
    /// Ship workshops (design bureaus) of the three races; the names after Max are the older
    /// workshop names the string tables still know.
    /// </summary>
    public enum Workshop : byte
    {
        H_Star,
        H_Ion,
        H_Tunder,
        H_Fire,
        B_LightningMaster,
        B_GroundEngineer,
        B_EthernetEng,
        C_WaveLaser,
        C_ShadowLaser,
        C_GravityLaser,
        C_LaserEmpire,
        Max,
        darthtribe,
        redeye,
        equilibrium,
        bigbang,
        rakhgals,
        phelpars,
        zoards,
        lerjees,
        yshuar,
        krolro,
        arlen,
        dyneira
    }
}
