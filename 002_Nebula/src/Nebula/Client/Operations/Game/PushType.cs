namespace Nebula.Client.Operations.Game
{
    /// <summary>
    /// How a server push is shown: a message box, an event message, or a line in the log.
    /// </summary>
    public enum PushType : byte
    {
        Modal,
        EventMessageBox,
        StrategicalMail
    }
}
