/*
 * Applies the server's reply to a take-from-container request on the client. On success it reads
 * the container's id and type and the taken entry's id from the nested result table. It finds the
 * container, removes that entry, and replaces the container's whole list when the reply includes
 * full content. It then raises a container-updated event and refreshes the open container panel.
 * On failure it writes the formatted error text, if any, to the main canvas log.
 */
using Common;

using Nebula.Client.Inventory;
using Nebula.UI;

using System;

using UnityEngine;

namespace Nebula.Mmo.Games.Strategies.Operations.Game
{
    public class AddFromContainerOperation : Nebula.Mmo.Games.Strategies.Operations.Game.BaseGenericOperation{

        public AddFromContainerOperation()
        {

        }

        /// <summary>
        /// The cast to NetworkGame throws InvalidCastException if this handler is given any other
        /// BaseGame.
        /// </summary>
        public override void Handle(Nebula.Mmo.Games.BaseGame game, ExitGames.Client.Photon.OperationResponse response)
        {
            HandleOperation((NetworkGame)game, response);
        }

        void HandleOperation(NetworkGame game, ExitGames.Client.Photon.OperationResponse response)
        {
            Debug.Log("AddFromContainerOperation: called".Color("silver"));
            // The reply keeps its data in a Hashtable stored under Result, and the error code
            // inside it chooses between updating the client and only logging.
            ExitGames.Client.Photon.Hashtable result = response.Parameters[(byte)ParameterCode.Result] as ExitGames.Client.Photon.Hashtable;
            RPCErrorCode error = (RPCErrorCode)result[(byte)ParameterCode.ErrorCode];
            if (error == RPCErrorCode.OK)
            {
                Debug.Log("AddFromContainerOperation: error code OK".Color("silver"));

                // Missing keys fall back to an empty id and the default ItemType, so the lookup
                // below then fails and only a log line is written.
                var ownerId = result.GetValue<string>((byte)ParameterCode.ItemId, string.Empty);
                var ownerTypeId = result.GetValue<byte>((byte)ParameterCode.ItemType, default(ItemType).toByte());
                var id = result.GetValue<string>((byte)ParameterCode.ContentId, string.Empty);

                Nebula.Mmo.Items.Item item = null;

                // The item variable stays null when the lookup fails, and that also skips the
                // content replacement further down.
                if (G.Game.TryGetItem(ownerTypeId, ownerId, out item))
                {
                    if (item is IInventoryItemsSource)
                    {
                        (item as IInventoryItemsSource).RemoveItem(id);
                        Debug.Log("AddFromContainerOperation: removed item from container = {0}".f(id).Color("silver"));
                    }
                    else
                    {
                        Debug.Log("AddFromContainerOperation: container item found but container item is not IInventoryItemsSource".Color("silver"));
                    }
                }
                else
                {
                    Debug.Log("AddFromContainerOperation: container item not found {0}:{1}".f((ItemType)ownerTypeId, ownerId).Color("silver"));
                }

                // When the full content list is sent, SetItems below overwrites the container, so
                // it supersedes the single removal above.
                if (result.ContainsKey((byte)ParameterCode.Content))
                {
                    Debug.Log("AddFromContainerOperation: result contains content tag".Color("silver"));

                    if (item != null && item is IInventoryItemsSource)
                    {
                        object[] list = result.GetValue<object[]>((byte)ParameterCode.Content, new object[0]);
                        System.Collections.Generic.List<ClientInventoryItem> contentList = InventoryObjectInfoFactory.GetContentList(list);
                        Debug.Log("AddFromContainerOperation: content list count = {0}".f(contentList.Count).Color("silver"));
                        (item as IInventoryItemsSource).SetItems(contentList);
                        // The event is raised only after SetItems, so listeners read the new
                        // content.
                        Nebula.Events.EvtContainerContentUpdated(ownerTypeId, ownerId);
                        Debug.Log("AddFromContainerOperation: sended event container content updated".Color("silver"));
                    }

                }
                else
                {
                    Debug.Log("AddFromContainerOperation: result don't contains Content tag".Color("silver"));
                }

                // The early returns come after the container model has been updated, so a missing
                // canvas or closed panel only skips the visual refresh.
                if (!global::Game.Space.Singleton<MainCanvas>.Get) { return; }
                if (!global::Game.Space.Singleton<MainCanvas>.Get.Exists(CanvasPanelType.InventorySourceView)) { return; }
                global::Game.Space.Singleton<MainCanvas>.Get.GetView(CanvasPanelType.InventorySourceView).GetComponentInChildren<InventorySourceView>().UpdateInventory();
                Debug.Log("AddFromContainerOperation: inventory items source view updated".Color("silver"));
            }
            else
            {
                // The formatter can return an empty string for a code, and then nothing is added
                // to the log.
                string text = global::Game.Space.Singleton<MainCanvas>.Get.logView.formatter.FormatRPCError(error);
                if (!string.IsNullOrEmpty(text))
                {
                    global::Game.Space.Singleton<MainCanvas>.Get.logView.Add(text);
                }
            }
        }

    }
}
