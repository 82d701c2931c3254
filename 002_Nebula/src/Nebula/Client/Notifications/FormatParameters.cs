using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Client.Notifications
{
    /// <summary>
    /// A localized notification text: the string-table key of a format and its arguments.
    /// Server table keys: "key", "arguments" (object array). A missing table is an empty text.
    /// </summary>
    public class FormatParameters
    {
        public FormatParameters(Hashtable info)
        {
            key = info == null ? string.Empty : info.GetValue<string>("key", string.Empty);
            argumentParameters = (info == null ? null : info["arguments"] as object[]) ?? new object[0];
        }

        public string key { get; private set; }
        public object[] argumentParameters { get; private set; }
    }
}
