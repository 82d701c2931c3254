using System.Collections.Generic;
using ExitGames.Client.Photon;
using Nebula.Mmo.Games.Strategies;
using UnityEngine;

namespace Nebula.Mmo.Games
{
    /// <summary>
    /// One server connection: owns its peer, listens to it and hands each status change, reply and
    /// event to the strategy of its current state.
    /// </summary>
    public abstract class BaseGame : IPhotonPeerListener
    {
        private readonly Dictionary<GameState, DefaultStrategy> mStrategies = new Dictionary<GameState, DefaultStrategy>();
        private DefaultStrategy mStrategy;
        protected readonly PhotonPeer peer;

        protected BaseGame(MmoEngine engine, params DefaultStrategy[] strategies)
        {
            Engine = engine;
            peer = new PhotonPeer(this, ConnectionProtocol.Udp);
            foreach (var strategy in strategies)
            {
                mStrategies[strategy.State] = strategy;
            }
            mStrategy = strategies[strategies.Length - 1];
        }

        public MmoEngine Engine { get; private set; }

        public abstract GameType GameType { get; }

        /// <summary>State the game enters when its peer connects.</summary>
        public abstract GameState ConnectedState { get; }

        /// <summary>State the game enters when its peer disconnects.</summary>
        public abstract GameState DisconnectedState { get; }

        public GameState CurrentStrategy
        {
            get { return mStrategy.State; }
        }

        public void Connect(string address, string application)
        {
            peer.Connect(address, application);
        }

        public void Disconnect()
        {
            peer.Disconnect();
        }

        /// <summary>Delivers what the peer received; called every frame by the engine.</summary>
        public void Service()
        {
            peer.Service();
        }

        /// <summary>Switches to the strategy of the state; entering a new state raises the state events.</summary>
        public void SetStrategy(GameState state)
        {
            GameState old = mStrategy.State;
            mStrategy = mStrategies[state];
            if (old != state)
            {
                Debug.LogFormat("{0} game state {1} -> {2}", GameType, old, state);
                OnStateChanged(old, state);
                Events.EvtGameStateChanged(old, state);
                Events.EvtGameBehaviourChanged(GameType, state);
            }
        }

        protected virtual void OnStateChanged(GameState oldState, GameState newState)
        {
        }

        protected void SendOperation(byte code, Dictionary<byte, object> parameters)
        {
            peer.OpCustom(code, parameters, true);
        }

        public void DebugReturn(DebugLevel level, string message)
        {
            Debug.LogFormat("{0}: {1}", GameType, message);
        }

        public virtual void OnOperationResponse(OperationResponse operationResponse)
        {
            mStrategy.OnOperationResponse(this, operationResponse);
        }

        public void OnStatusChanged(StatusCode statusCode)
        {
            mStrategy.OnPeerStatusChanged(this, statusCode);
        }

        public void OnEvent(EventData eventData)
        {
            mStrategy.OnEvent(this, eventData);
        }
    }
}
