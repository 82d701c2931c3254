/*
 * Reports the MasterDisconnected state and registers no handlers of its own, so it relies on
 * DefaultStrategy.
 */
using Nebula;
using UnityEngine;
namespace Nebula.Mmo.Games.Strategies
{
    public class MasterDisconnectedStrategy : DefaultStrategy
    {
        
        public MasterDisconnectedStrategy()
		{
        }

        public override GameState State
        {
            get { return (GameState.MasterDisconnected); }
        }

    }
}
