/*
 * Reports the LoginDisconnected state and registers no handlers of its own, so it relies on
 * DefaultStrategy for everything else.
 */
using Nebula;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies
{
    public class LoginDisconnectedStrategy : DefaultStrategy
    {
        public LoginDisconnectedStrategy()
		{
        }

        public override GameState State
        {
            get { return (GameState.LoginDisconnected); }
        }
        
    }
}
