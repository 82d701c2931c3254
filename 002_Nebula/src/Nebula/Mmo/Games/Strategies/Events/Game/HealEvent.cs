/*
 * Applies heal-shot events to items and drops repeats for items owned by the local player. For
 * items marked IsMine, a heal ID already seen among the last five recorded IDs is skipped; other
 * items are healed on every event. Events without a data hashtable, or for items the network game
 * does not know, are ignored.
 */
using Nebula.Mmo.Games.Strategies;
using ExitGames.Client.Photon;
using Nebula.Mmo.Items;
using Game.Space;
using Nebula.Client;
using Common;

namespace Nebula.Mmo.Games.Strategies.Events.Game {
	public class HealEvent : BaseGenericEvent {
		/*Not optimal*/
		/*Sometines HeadShotEventInfo object have identical healID, but we don't need apply heal shot for this case*/
		/*WorkAround fix duplicates heal shots event applies*/
		private int nextWriteIndex;
		private int[] skillUseIndices = new int[5];
		public HealEvent() {

		}

		/// <summary>
		/// Works as a five-slot ring buffer: it returns true if the ID is already stored, and
		/// otherwise writes it at nextWriteIndex, wrapping back to 0 after slot 4. For example,
		/// after IDs 1 to 5, ID 6 overwrites slot 0, so a later ID 1 would be applied again.
		/// </summary>
		private bool FindAndWrite(int toFindID){			
			for (int i = 0; i < skillUseIndices.Length; ++i) {
				if (skillUseIndices [i] == toFindID) {
					return true;
				}
			}
			skillUseIndices [nextWriteIndex] = toFindID;
			nextWriteIndex++;
			if (nextWriteIndex == skillUseIndices.Length) {
				nextWriteIndex = 0;
			}
			return false;
		}

		public override void Handle(BaseGame game, EventData eventData){			
			Hashtable data = eventData.Parameters [(byte)ParameterCode.Data] as Hashtable;
			if (data == null) {
				return;
			}
			HealShotEventInfo healInfo = new HealShotEventInfo (data);
			string id = (string)eventData.Parameters [(byte)ParameterCode.PersistentEntityId];
			byte itemType = (byte)eventData.Parameters [(byte)ParameterCode.ItemType];
			NetworkGame ngame = game as NetworkGame;
			Item item;
			if (!ngame.TryGetItem (itemType, id, out item)) {
				return;
			}

			if (item.IsMine) {
				if (!FindAndWrite (healInfo.healID)) {
					ngame.OnItemHeal (healInfo);
				}
			} else {
				ngame.OnItemHeal (healInfo);
			}
		}
	}
}
