namespace Common
{
    /// <summary>
    /// Kinds of skills; a self passive skill stays on until it is switched off.
    /// </summary>
    public enum SkillType
    {
        SelfPassiveOn
    }
}
