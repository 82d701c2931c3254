using System.Collections.Generic;
using System.Linq;
using Common;
using Nebula.Client;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.Mmo.Items.Components;
using Nebula.Mmo.Ships;
using UnityEngine;

namespace Nebula.Unity
{
    /// <summary>
    /// The map a world scene holds. While the map is open its camera renders: the galaxy's stars on
    /// the world map, the system map otherwise. The system map has a marker for the player's ship,
    /// each other player, station and teleport of the world; a marker stands at its object's
    /// position times the scale from this object, its label (and a group member's login) is drawn
    /// over it, and a tap on it selects it and runs its action.
    /// </summary>
    public class SolarMap : MonoBehaviour
    {
        public Camera mapCamera;
        public GameObject galaxy;
        public GameObject system;
        public float scale = 0.01f;
        public float height = 10f;

        readonly Dictionary<Item, LocalMapItem> mMarkers = new Dictionary<Item, LocalMapItem>();

        void Update()
        {
            bool open = MapController.MapExist();
            mapCamera.enabled = open;
            galaxy.SetActive(open && MapController.isGlobalMap);
            system.SetActive(open && !MapController.isGlobalMap);
            if (!system.activeSelf)
            {
                return;
            }
            // The system map is seen from above its centre; on the world map the galaxy's camera moves it.
            mapCamera.transform.position = system.transform.position + Vector3.up * height;
            mapCamera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            UpdateMarkers();
            if (MyInput.checkTapEnd)
            {
                Tap(Input.touches[0].position);
            }
        }

        void OnGUI()
        {
            if (!system.activeSelf)
            {
                return;
            }
            foreach (var marker in system.GetComponentsInChildren<LocalMapItem>())
            {
                marker.Draw(mapCamera, GUI.skin.label);
            }
            foreach (var member in system.GetComponentsInChildren<GroupMemberMapView>())
            {
                member.Draw(mapCamera, GUI.skin.label);
            }
        }

        /// <summary>Markers of objects that left are removed, new objects get theirs, and every marker follows its object.</summary>
        void UpdateMarkers()
        {
            foreach (var gone in mMarkers.Keys.Where(item => !item.View).ToList())
            {
                if (mMarkers[gone])
                {
                    Destroy(mMarkers[gone].gameObject);
                }
                mMarkers.Remove(gone);
            }
            foreach (var item in NetworkGame.Instance().FindItems(item => item.View && !mMarkers.ContainsKey(item)))
            {
                mMarkers[item] = Marker(item);
            }
            foreach (var marker in system.GetComponentsInChildren<LocalMapItem>())
            {
                GameObject source = marker.item != null ? marker.item.View : marker.view;
                if (source)
                {
                    marker.transform.position = system.transform.position + source.transform.position * scale;
                }
            }
        }

        /// <summary>
        /// The marker of the player's ship, of another player (a group member, else of the player's
        /// race or an enemy), of a station or of a teleport (outer when it leads to another world's
        /// sub-zone, 1000 and above); other objects have none.
        /// </summary>
        LocalMapItem Marker(Item item)
        {
            SolarMapObjectType type = SolarMapObjectType.Teleport;
            SolarObjectSubType subType = SolarObjectSubType.InnerTeleport;
            GroupMember member = null;
            if (item.IsMine)
            {
                type = SolarMapObjectType.MyShip;
            }
            else if (item.Type == (byte)ItemType.player)
            {
                type = SolarMapObjectType.OtherPlayer;
                member = GameData.instance.group.members.Values.FirstOrDefault(m => m.gameRefID == item.Id);
                subType = member != null ? SolarObjectSubType.PlayerGroup
                    : item.Race == NetworkGame.playerRace ? SolarObjectSubType.PlayerFriend : SolarObjectSubType.PlayerEnemy;
            }
            else if (item.Type == (byte)ItemType.station)
            {
                type = SolarMapObjectType.Station;
            }
            else if (item.Type != (byte)ItemType.teleport)
            {
                return null;
            }
            else if (item.GetMmoComponent<MmoSubZoneComponent>() != null && item.GetMmoComponent<MmoSubZoneComponent>().subZoneID >= 1000)
            {
                subType = SolarObjectSubType.OuterTeleport;
            }
            var marker = new GameObject(string.Format("{0}_{1}", type, item.Id));
            marker.transform.SetParent(system.transform, false);
            marker.AddComponent<MeshRenderer>();
            marker.AddComponent<SphereCollider>();
            marker.AddComponent<SpriteToCamera>();
            if (member != null)
            {
                marker.AddComponent<GroupMemberMapView>().SetGroupMember(member);
            }
            var mapItem = marker.AddComponent<LocalMapItem>();
            mapItem.item = item;
            mapItem.objectType = type;
            mapItem.subType = subType;
            return mapItem;
        }

        /// <summary>The marker under the tap becomes the only one selected and runs its action.</summary>
        void Tap(Vector2 position)
        {
            LocalMapItem tapped = Physics.RaycastAll(mapCamera.ScreenPointToRay(position))
                .Select(hit => hit.transform.GetComponent<LocalMapItem>()).FirstOrDefault(marker => marker != null);
            if (tapped == null)
            {
                return;
            }
            foreach (var marker in system.GetComponentsInChildren<LocalMapItem>())
            {
                if (marker.selected)
                {
                    marker.Unselect();
                }
            }
            tapped.Select();
            tapped.TapAction();
        }
    }
}
