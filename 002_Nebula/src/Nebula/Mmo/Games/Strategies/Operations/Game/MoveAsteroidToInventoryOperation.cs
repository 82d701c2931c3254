/*
 * Handles the reply to moving asteroid contents into the inventory, using the result Hashtable
 * under parameter 146. On RPC code Ok it looks up the container by type and id. If that item is an
 * items source, it replaces the item's contents with the list built from key 181 and raises the
 * container-updated event. On any other code it adds the formatted error text to the on-screen
 * log.
 */
using System.Collections;
using ExitGames.Client.Photon;
using Common;
using Game;
using Game.Space;
using Nebula.Client.Inventory;
using Nebula.Mmo.Items;
using Nebula.UI;
using UnityEngine.Events;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
	public class MoveAsteroidToInventoryOperation : BaseGenericOperation
	{

		public MoveAsteroidToInventoryOperation()
		{
		}



		public override void Handle(BaseGame game, OperationResponse response)
		{
			HandleOperation((NetworkGame)game, response);
		}

		private void HandleOperation(NetworkGame game, OperationResponse response)
		{
			var hash = response.Parameters[(byte)146] as Hashtable;

			if (hash != null)
			{
				var rpcError = (RPCErrorCode)(int)hash[205];

				if (rpcError == RPCErrorCode.Ok)
				{
					var guid = hash.GetValue(73, string.Empty);
					// When key 74 is absent, the container type falls back to the asteroid
					// container.
					var containerType = hash.GetValue(74, (byte)ContainerType.AsteroidContainer);

					Item item;

					if (game.TryGetItem(containerType, guid, out item) && hash.ContainsKey(181) && item != null && item is IInventoryItemsSource)
					{
						object[] itemsInfo = hash.GetValue(181, new object[] {});

						(item as IInventoryItemsSource).SetItems(InventoryObjectInfoFactory.GetContentList(itemsInfo));

						Nebula.Events.EvtContainerContentUpdated(containerType, guid);
					}
				}
				else
				{
					var text = MainCanvas.Get.logView.formatter.FormatRPCError(rpcError);

					// An error code that formats to empty text adds nothing to the log.
					if (!string.IsNullOrEmpty(text))
						MainCanvas.Get.logView.Add(text);
				}
					
			}
		}
	}
}
