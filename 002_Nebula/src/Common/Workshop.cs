namespace Common
{
    /// <summary>
    /// Ship workshops (design bureaus) of the three races.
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
        Max
    }
}
