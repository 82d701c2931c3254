namespace Common
{
    /// <summary>
    /// Return codes of the server replies; any code but Ok is a failure. DuplicateName (a name
    /// already taken) is another spelling of CopycatAlreadyUse.
    /// </summary>
    public enum ReturnCode : short
    {
        Ok = 0,
        Fatal = 1,
        CopycatAlreadyUse = 2,
        RPCInvalidProtocol = 4,
        DuplicateName = CopycatAlreadyUse
    }
}
