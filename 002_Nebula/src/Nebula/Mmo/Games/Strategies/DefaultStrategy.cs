/*
 * Holds one state's handlers for server replies and events, each in a table keyed by byte code,
 * and passes an incoming reply or event to the handler registered for its code. A code with no
 * handler is only logged as a warning and nothing else happens. Status changes of the peer move
 * the game to its connected or disconnected state through SetStrategy.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;

namespace Nebula.Mmo.Games.Strategies
{
    /// <summary>
    /// The behaviour of a game in one state: the reply and event handlers registered by code, and
    /// what a status change of the peer does.
    /// </summary>
    public abstract class DefaultStrategy
    {
        /// <summary>
        /// Each code has one handler; adding a handler for a code already present replaces the old
        /// one.
        /// </summary>
        private readonly Dictionary<byte, BaseOperationHandler> mOperationHandlers = new Dictionary<byte, BaseOperationHandler>();
        private readonly Dictionary<byte, BaseEventHandler> mEventHandlers = new Dictionary<byte, BaseEventHandler>();

        public abstract GameState State { get; }

        public void AddOperationHandler(byte code, BaseOperationHandler handler)
        {
            mOperationHandlers[code] = handler;
        }

        public void AddEventHandler(byte code, BaseEventHandler handler)
        {
            mEventHandlers[code] = handler;
        }

        /// <summary>
        /// A reply whose code has no handler is dropped after a warning naming the game type, the
        /// code and this strategy's state; OnEvent does the same for events.
        /// </summary>
        public virtual void OnOperationResponse(BaseGame game, OperationResponse response)
        {
            BaseOperationHandler handler;
            if (mOperationHandlers.TryGetValue(response.OperationCode, out handler))
            {
                handler.Handle(game, response);
            }
            else
            {
                Debug.LogWarningFormat("{0}: no handler for operation {1} in state {2}", game.GameType, response.OperationCode, State);
            }
        }

        public virtual void OnEvent(BaseGame game, EventData eventData)
        {
            BaseEventHandler handler;
            if (mEventHandlers.TryGetValue(eventData.Code, out handler))
            {
                handler.Handle(game, eventData);
            }
            else
            {
                Debug.LogWarningFormat("{0}: no handler for event {1} in state {2}", game.GameType, eventData.Code, State);
            }
        }

        /// <summary>A connect enters the game's connected state, a timeout or disconnect its disconnected state.</summary>
        public virtual void OnPeerStatusChanged(BaseGame game, StatusCode statusCode)
        {
            // Status codes not listed here leave the strategy unchanged; a failed connect is
            // handled like a disconnect.
            switch (statusCode)
            {
                case StatusCode.Connect:
                    game.SetStrategy(game.ConnectedState);
                    break;
                case StatusCode.ExceptionOnConnect:
                case StatusCode.TimeoutDisconnect:
                case StatusCode.DisconnectByServer:
                case StatusCode.DisconnectByServerUserLimit:
                case StatusCode.DisconnectByServerLogic:
                case StatusCode.Disconnect:
                    game.SetStrategy(game.DisconnectedState);
                    break;
            }
        }
    }
}
