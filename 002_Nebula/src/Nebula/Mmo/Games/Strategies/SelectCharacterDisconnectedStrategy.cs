/*
 * Strategy for character selection without a connection: it registers no handlers and only reports
 * its GameState.
 */
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies
{
    public class SelectCharacterDisconnectedStrategy : DefaultStrategy
    {
        public SelectCharacterDisconnectedStrategy()
        {
            
        }
        public override GameState State
        {
            get { return GameState.SelectCharacterDisconnected; }
        }
        }
}
