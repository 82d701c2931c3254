/*
 * Declares no override, so the base class's handling applies.
 */
namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class RemoveInterestAreaOperation : BaseOperationHandler
	{
		public RemoveInterestAreaOperation()
		{
		}
	}
}
