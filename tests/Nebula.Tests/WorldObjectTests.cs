using System.Linq;
using Common;
using Nebula.Example;
using Nebula.Mmo.Items;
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

        [Fact]
        public void TheServerSpawnsTheWorldsObjectsWithTheirData()
        {
            EnterWorld();
            var bot = (NpcItem)Object(ItemType.bot, "bot-B1");
            Assert.Equal(BotItemSubType.NPC_MOB, bot.SubType);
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
