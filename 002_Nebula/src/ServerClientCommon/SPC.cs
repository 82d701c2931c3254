namespace ServerClientCommon
{
    /// <summary>
    /// Keys of the values in the use info of a skill (SkillUseEventInfo.GetInfoValue).
    /// </summary>
    public enum SPC : byte
    {
        P_X2
    }
}
