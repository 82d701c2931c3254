/*
 * Routes the select-character generic event to one private handler per sub code. The constructor
 * fills a dictionary from SelectCharacterGenericEventSubCode to a method, and Handle reads the
 * SubCode parameter and calls the matching method. Most handlers read an AdditionalData hashtable
 * and update shared client state such as GameData.instance's store, bank, race commands or
 * friends. They then raise a Nebula.Events or UnityEvents notification so listeners can refresh.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Nebula.Client;
using Nebula;
using Nebula.Mmo.Games.Strategies.Events;
using Nebula.Client.Games.PlayerStates;
using Nebula.Client.Operations.Game;
using Nebula.Mmo.Games.Strategies;
using Nebula.Mmo.Games.Strategies.Operations.SelectCharacter;
using Common;
using GameMath;
using UnityEngine;
using Game.Space;


namespace Nebula.Mmo.Games.Strategies.Events.SelectCharacter
{
	public class GenericEvent : BaseEventHandler
    {
        /// <summary>
        /// Holds one entry per sub code. Dictionary.Add throws on a duplicate key, so registering
        /// the same sub code twice fails inside the constructor.
        /// </summary>
        private Dictionary<SelectCharacterGenericEventSubCode, System.Action<BaseGame, EventData>> mHandlers = new Dictionary<SelectCharacterGenericEventSubCode, System.Action<BaseGame, EventData>>();

		public GenericEvent() {
            mHandlers.Add(SelectCharacterGenericEventSubCode.CreditsReceived, OnCreditsReceived);
            mHandlers.Add(SelectCharacterGenericEventSubCode.NewRaceCommanderElected, OnNewCommaderElected);
            mHandlers.Add(SelectCharacterGenericEventSubCode.FriendsUpdated, OnFriendsUpdate);
            mHandlers.Add(SelectCharacterGenericEventSubCode.NewCharactersAvatarsReceived, OnCharactersUpdate);
            mHandlers.Add(SelectCharacterGenericEventSubCode.ConsumableProductPurchased, OnConsumablePurchase);
            mHandlers.Add(SelectCharacterGenericEventSubCode.NewMailMessageCountChanged, OnNewMessageCountChanged);
            mHandlers.Add(SelectCharacterGenericEventSubCode.CommandsUpdated, OnCommandsUpdate);
            mHandlers.Add(SelectCharacterGenericEventSubCode.PushReceived, OnPushReceived);
            mHandlers.Add(SelectCharacterGenericEventSubCode.Bank, OnBankUpdate);
            mHandlers.Add(SelectCharacterGenericEventSubCode.PlayerPvpPointsUpdated, OnPvpPointsUpdate);
            mHandlers.Add(SelectCharacterGenericEventSubCode.PvpStorePurhaseStatusReceived, OnPvpStorePurchaseStatus);

        }

        public override void Handle(BaseGame game, EventData eventData)
        {
            // The sub code is unboxed as int and then converted to the enum, so the parameter has
            // to be a boxed int.
            var subCode = (SelectCharacterGenericEventSubCode)(int)eventData.Parameters[(byte)Common.ParameterKey.SubCode];
            // Sub codes with no registered handler are ignored without logging.
            if (mHandlers.ContainsKey(subCode))
            {
                mHandlers[subCode](game, eventData);
            }
        }

        void OnPvpStorePurchaseStatus(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)ParameterKey.AdditionalData] as Hashtable;
            if (hash != null)
            {
                // The error code defaults to 0 when the key is absent, so a hashtable without
                // ErrorCode is treated as a successful purchase.
                var err = (RPCErrorCode)hash.GetValue<int>((byte)ParameterKey.ErrorCode, 0);
                if (err == 0)
                {
                    // The success notice appears only when the notification handler instance tests
                    // true; otherwise a success passes silently.
                    if (Singleton<Nebula.UI.NotificationMessageHandler>.Get)
                    {
                        Singleton<Nebula.UI.NotificationMessageHandler>.Get.Add(Singleton<NRes>.Get.strings.Get("s_purchase_success").Color("lightblue"), 1.5f);

                    }
                }
                else
                {
                    // A non-zero status is only logged; no notification or event is raised.
                    Debug.Log(string.Format("pvp purcahse status = {0}", err).Color("red"));
                }
            }
            else
            {
                Debug.Log(string.Format("pvp purcahse status event data null").Color("red"));
            }
        }

        void OnPvpPointsUpdate(BaseGame game, ExitGames.Client.Photon.EventData eventData)
        {
            Hashtable hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as Hashtable;
            if (hash != null) {
                // The points default to 0 when the key is missing.
                var points = hash.GetValue<int>((byte)Common.ParameterKey.PlayerPvpPoints, 0);

                // The old value is read before SetPvpPoints runs so the event can get both values.
                // For example, going from 40 to 55 raises EvtPvpPointsUpdated(40, 55).
                var prevPoints = GameData.instance.pvpPoints;
                // When the store is null the points are not stored, but the event below still
                // fires.
                if (GameData.instance.store != null)
                {
                    GameData.instance.store.SetPvpPoints(points);
                }

                UnityEvents.EvtPvpPointsUpdated(prevPoints, points);
            }
        }

        void OnBankUpdate(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)ParameterKey.AdditionalData] as Hashtable;
            if (hash != null)
            {
                // When GameData.instance is null the bank is not updated, yet EvtBankUpdated is
                // still raised.
                if(GameData.instance != null)
                    GameData.instance.bank.SetFromBank(hash);
                UnityEvents.EvtBankUpdated();
                Debug.Log("bank update received".Color("lightblue"));

            }

        }

        void OnPushReceived(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)ParameterKey.AdditionalData] as Hashtable;
            if(hash!=null)
            {
                // The push type defaults to Modal when absent, and the title and body default to
                // empty strings, so a bare hashtable opens an empty message box.
                var pushType = (PushType)hash.GetValue<byte>((byte)ParameterKey.BodyType, (byte)PushType.Modal);
                var title = hash.GetValue<string>((byte)ParameterKey.Title, string.Empty);
                var body = hash.GetValue<string>((byte)ParameterKey.Body, string.Empty);
                // A push type outside these three cases is ignored without logging.
                switch(pushType)
                {
                    case PushType.Modal:
                        {
                            // The close callback is empty, so dismissing the box has no further
                            // effect.
                            UI.MessageBoxView.CreateSimple(title, body, ResourceString("OK"), () => { });
                            break;
                        }
                    case PushType.EventMessageBox:
                        {
                            EventMessages.AddMsg(body);
                            break;
                        }
                    case PushType.StrategicalMail:
                        {
                            // Strategic mail goes to the log view only while the main canvas
                            // exists; otherwise it is dropped.
                            if(Singleton<UI.MainCanvas>.Get)
                            {
                                Singleton<UI.MainCanvas>.Get.logView.Add(body);
                            }
                            break;
                        }
                }
            }
            else
            {
                UnityEngine.Debug.Log("push is null...");
            }
        }

        void OnCommandsUpdate(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as ExitGames.Client.Photon.Hashtable;
            if (hash != null)
            {
                // The commands are parsed before the event is raised, so listeners see the new
                // data.
                GameData.instance.raceCommands.ParseInfo(hash);
                Nebula.Events.EvtRaceCommandsReceived();
                UnityEngine.Debug.Log("CommandsUpdate event received...".Color("cyan"));
            }
        }

        void OnNewMessageCountChanged(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as Hashtable;
            // The count defaults to 0 when the key is missing.
            var count = hash.GetValue<int>((byte)ParameterKey.MessageCountNew, 0);
            Nebula.Events.EvtNewMailMessageCountChanged(count);
        }

        void OnConsumablePurchase(BaseGame game, EventData eventData)
        {
            var hash = eventData.Parameters[(byte)ParameterKey.AdditionalData] as Hashtable;
            // The flag defaults to false when the key is missing.
            var directPurchaseRunning = hash.GetValue<bool>((byte)ParameterKey.DirectPurchaseRunning, false);
            Nebula.Events.EvtConsumablePurchased(directPurchaseRunning);
        }

        void OnCreditsReceived(BaseGame game, EventData eventData)
        {
			Hashtable hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as Hashtable;
            // The received PlayerCredits value is passed on as is, or 0 when the key is absent.
            var credits = hash.GetValue<int>((byte)Common.ParameterKey.PlayerCredits, 0);
			Nebula.Events.OnCreditsAdded(credits);
        }

        void OnNewCommaderElected(BaseGame game, EventData eventData)
        {
			Hashtable hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as Hashtable;
            // The commander defaults to an empty string when the key is missing.
            var commander = hash.GetValue<string>((byte)Common.ParameterKey.RaceCommader, string.Empty);
			Nebula.Events.EvtNewRaceCommanderElected(commander);
        }

        void OnFriendsUpdate(BaseGame game, EventData eventData) {
            ExitGames.Client.Photon.Hashtable hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as ExitGames.Client.Photon.Hashtable;
			if(hash != null) {
                GameData.instance.friends.ParseInfo(hash);
				Debug.Log(string.Format("Update friends received").Color("yellow"));
				Debug.Log(string.Format("friends count received = {0}",hash.Count).Color("green"));
			} else {
				Debug.Log("update friend hash is null...something wrong".Color("purple"));
			}
			// EvtFriendsUpdated is raised even when the hash was null, so listeners refresh in
			// both cases.
			Nebula.Events.EvtFriendsUpdated();
        }

		void OnCharactersUpdate(BaseGame game, EventData eventData) {
			ExitGames.Client.Photon.Hashtable hash = eventData.Parameters[(byte)Common.ParameterKey.AdditionalData] as ExitGames.Client.Photon.Hashtable;
			if(hash != null) {
				// Characters are written to the SelectCharacterGame singleton rather than to the
				// game argument, and no event is raised afterwards.
				SelectCharacterGame.Instance().PlayerCharacters.ParseInfo(hash);
				Debug.Log(string.Format("Update characters received").Color("white"));
			} else {
				Debug.Log("update character hash is null...again wrong...".Color("purple"));
			}
		}
    }
}
