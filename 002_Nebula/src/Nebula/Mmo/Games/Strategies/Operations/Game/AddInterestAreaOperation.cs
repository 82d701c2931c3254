/*
 * Declares an operation handler that overrides nothing and inherits everything from
 * BaseOperationHandler.
 */
namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    public class AddInterestAreaOperation: BaseOperationHandler
    {
        public AddInterestAreaOperation()
        {

        }
    }
}
