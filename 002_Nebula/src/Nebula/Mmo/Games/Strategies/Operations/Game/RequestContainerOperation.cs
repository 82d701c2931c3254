/*
 * Rebuilds a container's contents from the reply payload. Each Hashtable value becomes one
 * inventory object info, which is also wrapped as a client item with count 1. Key 135 supplies the
 * container id and key 126 its type. If a container with that id and type exists and is an items
 * source, its items are replaced. The engine's current object container is then reset and filled
 * with the same infos.
 */
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Nebula.Client.Inventory;
using Nebula.Mmo.Items;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class RequestContainerOperation : BaseGenericOperation
	{
		public RequestContainerOperation()
		{
		}

		public override void Handle(BaseGame game, OperationResponse response)
		{
			HandleOperation((NetworkGame)game, response);
		}

		private void HandleOperation(NetworkGame game, OperationResponse response)
		{
			var infoList = new List<IInventoryObjectInfo>();
			string id = string.Empty;
			byte containerType = 0;
			var clientInventoryItems = new List<ClientInventoryItem>();

			// A null payload returns here, before the loop calls Result a second time.
			if (Result(response) == null)
				return;

			foreach (DictionaryEntry pair in Result(response))
			{
				// Hashtable values are tested before keys, so any entry holding a Hashtable is
				// treated as an item whatever its key.
				if(pair.Value is Hashtable)
				{
					var item = InventoryObjectInfoFactory.Get(pair.Value as Hashtable);

					if (item == null)
						continue;

					infoList.Add(item);
					clientInventoryItems.Add(new ClientInventoryItem(item, 1));
				}

				else if((int)pair.Key == 135)
				{
					id = (string) pair.Value;
				}
				else if ((int)pair.Key == 126)
				{
					containerType = (byte) pair.Value;
				}
			}

			// Without an id there is no container to look up, so nothing is changed.
			if (string.IsNullOrEmpty(id))
				return;

			Item container;

			//seek loot item

			if (!game.TryGetItem(containerType, id, out container))
				return;

			if (!(container is IInventoryItemsSource))
				return;

			(container as IInventoryItemsSource).SetItems(clientInventoryItems);

			game.Engine.GameData.CurrentObjectContainer.Reset();
			game.Engine.GameData.CurrentObjectContainer.SetContainer(id, containerType, infoList);
		}
	}
}
