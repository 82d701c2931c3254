namespace Common
{
    /// <summary>
    /// Return codes of the server replies; any code but Ok is a failure.
    /// </summary>
    public enum ReturnCode : short
    {
        Ok = 0,
        Fatal = 1,
        CopycatAlreadyUse = 2,
        DuplicateName = 3,
        RPCInvalidProtocol
    }
}
