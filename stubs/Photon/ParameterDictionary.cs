// Stand-in for the Photon client library: the parameters of a reply or event. Reading a code the
// server did not send gives null.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class ParameterDictionary : Dictionary<byte, object>
    {
        public new object this[byte parameterCode]
        {
            get { return TryGetValue(parameterCode, out var value) ? value : null; }
            set { base[parameterCode] = value; }
        }
    }
}
