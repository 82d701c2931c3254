using System.Collections;
using Common;
using ExitGames.Client.Photon;
using Nebula.Mmo.Items;

namespace Nebula.Mmo.Games.Strategies.Events.Game
{
    /// <summary>
    /// The server tells what an object is made of: PersistentEntityId and ItemType name the object,
    /// Info holds its component tables (see MmoItem; the first model component puts the model under
    /// the view, later changes come as ModelUpdated), Data its properties (key byte, value),
    /// Position (x, y, z floats) where its view is and Size its radius. An object the client does
    /// not know is skipped.
    /// </summary>
    public class ItemPropertiesEvent : BaseGenericEvent
    {
        public override void Handle(BaseGame game, EventData eventData)
        {
            Item item;
            if (!((NetworkGame)game).TryGetItem((byte)eventData.Parameters[(byte)ParameterCode.ItemType], (string)eventData.Parameters[(byte)ParameterCode.PersistentEntityId], out item))
            {
                return;
            }
            var components = eventData.Parameters[(byte)ParameterCode.Info] as object[];
            if (components != null)
            {
                item.SetComponents(components);
                if (item.model != null && item.Component && !item.Component.Model)
                {
                    item.Component.SetModel(item.model.Model(item.Race));
                }
            }
            var properties = Properties(eventData);
            if (properties != null)
            {
                foreach (DictionaryEntry property in properties)
                {
                    item.SetProperty((byte)property.Key, property.Value);
                }
            }
            var position = eventData.Parameters[(byte)ParameterCode.Position] as float[];
            if (position != null && item.View)
            {
                item.View.transform.position = new UnityEngine.Vector3(position[0], position[1], position[2]);
            }
            if (eventData.Parameters[(byte)ParameterCode.Size] is float size)
            {
                item.SetSize(size);
            }
        }
    }
}
