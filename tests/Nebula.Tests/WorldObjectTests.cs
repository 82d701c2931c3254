using System.Linq;
using Common;
using Nebula.Example;
using Nebula.Mmo.Games;
using Nebula.Mmo.Items;
using Nebula.UI;
using UnityEngine;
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
