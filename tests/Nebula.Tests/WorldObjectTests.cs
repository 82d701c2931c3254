using System.Linq;
using Common;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The world's objects, targets, skills and effects, from the start into the world.</summary>
    public class WorldObjectTests : HostTest
    {
        private static Item Object(ItemType type, string id)
        {
            Until(() => G.Game.HasItem((byte)type, id));
            G.Game.TryGetItem((byte)type, id, out var item);
            return item;
        }

        private static ScreenObjectView Marker(Item item) => item.View.GetComponent<BaseSpaceObject>().ScreenView;

        private static T Panel<T>(CanvasPanelType type) where T : Component => MainCanvas.Get.GetView(type)?.GetComponentInChildren<T>();

        private static string LastAction => (string)Servers.Game.Received.Last(r => r.OperationCode == (byte)GameOperationCode.ExecAction).Parameters[(byte)ParameterCode.Action];

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TappingAMarkerTargetsTheObjectAndTheServersTargetFillsThePanel(bool portrait)
        {
            EnterWorld(portrait);
            var bot = Object(ItemType.bot, "bot-B1");
            Frames(2);
            Host.Click(Marker(bot).gameObject);
            Until(() => MainCanvas.Get.Exists(CanvasPanelType.TargetObjectView));
            Assert.Equal("bot-B1", G.PlayerItem.Target.TargetId);
            var info = Panel<TargetInfoView>(CanvasPanelType.TargetObjectView);
            Assert.Equal(bot.Name, info.objectName.text);
            Assert.Equal("?", info.objectLevel.text);
            Assert.Equal("400/400", info.objectHealth.text);
            Assert.Contains("Dist. 500 A.U.", info.objectDistance.text);
            Assert.Contains("O.D. 0 A.U.", info.objectDistance.text);

            Host.Click(Marker(bot).gameObject);
            Frames(1);
            Assert.Contains(Servers.Game.Received, r => r.OperationCode == (byte)GameOperationCode.ExecAction && (string)r.Parameters[(byte)ParameterCode.Action] == "SetDirection");
            Assert.Equal("Move", LastAction);

            Host.Click(info.resetTargetButton.gameObject);
            Until(() => !MainCanvas.Get.Exists(CanvasPanelType.TargetObjectView));
            Assert.False(G.PlayerItem.Target.HasTarget);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EachObjectHasItsMarkerAndArrowsPointToFarTargetsAndAttackers(bool portrait)
        {
            var ship = EnterWorld(portrait);
            var bot = Object(ItemType.bot, "bot-B1");
            var teleport = Object(ItemType.teleport, "teleport-B1");
            var station = Object(ItemType.station, "station-B1");
            Frames(10);
            Assert.Equal(6, MainCanvas.Get.ObjectScreenPanel().GetComponentsInChildren<ScreenObjectView>().Length);
            Assert.Equal(Color.red, Marker(bot).GetComponent<Image>().color);
            Assert.Equal(new Vector2(-1000f, -1000f), Marker(station).GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(new Vector2(640f, 360f), Marker(bot).GetComponent<RectTransform>().anchoredPosition);

            Host.Click(Marker(bot).gameObject);
            Until(() => G.PlayerItem.Target.HasTarget);
            Frames(2);
            Assert.Equal("180.0", Marker(bot).GetComponentInChildren<Text>().text);
            Assert.Null(Find<HelpArrow>());

            Host.Click(Marker(teleport).gameObject);
            Until(() => Find<HelpArrow>() != null);
            Assert.Same(ship.View.transform, Find<HelpArrow>().transform.parent);
            ship.View.transform.position = new Vector3(2500f, 0f, 0f);
            Frames(1);
            Assert.Null(Find<HelpArrow>());

            var raider = new Servers.WorldObject { World = "B1", Id = "raider", Type = ItemType.bot, Position = new[] { 4000f, 0f, 100f }, Size = 10f,
                Components = new[] { Servers.Component("BOT", ("sub_type", "BOT")) } };
            Servers.Objects.Add(raider);
            Servers.Spawn(raider);
            Servers.Game.Push(Servers.ObjectEvent(GameServerEventCode.FireShot, "raider", (byte)ItemType.bot, new ExitGames.Client.Photon.Hashtable {
                { "skill_id", -1 }, { "target_id", ship.Id }, { "target_type", (byte)ItemType.player }, { "damage", 10f }, { "is_hitted", true } }));
            Until(() => Find<DamageArrow>() != null);
            Frames(1);
            Assert.Equal(1f, Find<DamageArrow>().GetComponent<ParticleSystem>().startColor.a);
            Frames(16);
            Assert.Null(Find<DamageArrow>());
        }

        [Fact]
        public void TheServerSpawnsTheWorldsObjectsWithTheirData()
        {
            EnterWorld();
            var bot = (NpcItem)Object(ItemType.bot, "bot-B1");
            Assert.Equal(BotItemSubType.BOT, bot.SubType);
            Assert.Equal(new Vector3(0, 0, 500), bot.View.transform.position);
            Assert.Equal(400f, bot.damagable.health);
            var station = Object(ItemType.station, "station-B1");
            Assert.Equal(150f, station.size);
            Assert.Equal(Race.Borguzands, station.Race);
            Assert.IsType<ForeignPlayerItem>(Object(ItemType.player, "wing-B1"));
            Assert.False(G.Game.HasItem((byte)ItemType.bot, "bot-C1"));
        }
    }
}
