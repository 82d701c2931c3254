using Common;
using ExitGames.Client.Photon;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    /// <summary>
    /// A game-server reply whose content is one table under the Result parameter.
    /// </summary>
    public class BaseGenericOperation : BaseOperationHandler
    {
        /// <summary>
        /// Kinds of item containers, as the item type of the container object.
        /// </summary>
        public enum ContainerType : byte
        {
            AsteroidContainer = (byte)ItemType.asteroid
        }

        /// <summary>The Result table of the reply, or null when it carries none.</summary>
        protected Hashtable Result(OperationResponse response)
        {
            return response.Parameters[(byte)ParameterCode.Result] as Hashtable;
        }
    }
}
