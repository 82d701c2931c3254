/*
 * Checks how the server-side scene components are written to XElement through ToXElement. Adding a
 * planet component brings its bot, model and nebula object components along, and each exports
 * under its own id attribute. A bot ship writes its fixed sub type and default difficulty. The
 * last test covers the export rules. An empty database id is replaced by a GUID that is stored
 * back and kept on the next export. Radii are written with two decimals and a dot whatever the
 * current culture. A patrol path joins the FormatVector of each waypoint with ';'.
 */
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Common;
using Nebula.Server.Components;
using UnityEngine;
using Xunit;

namespace Nebula.Tests
{
    public class ServerComponentsTests : HostTest
    {
        private static XElement Export(ServerComponent c) => c.ToXElement();

        [Fact]
        public void APlanetObjectExportsEachOfItsComponents()
        {
            var planet = new GameObject("Planet");
            var p = planet.AddComponent<ServerPlanetComponent>();
            p.nebulaElement = "NE01";
            p.maxSlots = 4;
            p.planetType = PlanetType.RocketPlanet;
            // These GetComponent calls find the bot and model components because adding
            // ServerPlanetComponent brought them along, as the four exported ids below confirm.
            planet.GetComponent<ServerBotComponent>().subType = BotItemSubType.PLANET;
            planet.GetComponent<ServerModelComponent>().model = "planet_model";

            // Each export is keyed by its id attribute, and ToDictionary throws if two components
            // share an id.
            var xml = planet.GetComponents<ServerComponent>().Select(Export).ToDictionary(e => (string)e.Attribute("id"));

            // An ordinal sort puts the upper-case ids before the lower-case ones.
            Assert.Equal(new[] { "MODEL", "PLANET_OBJECT", "bot", "nebula_object" }, xml.Keys.OrderBy(k => k, System.StringComparer.Ordinal));
            Assert.Equal("PLANET", (string)xml["bot"].Attribute("bot_sub_type"));
            Assert.Equal("MODEL", (string)xml["MODEL"].Attribute("sub_type"));
            Assert.Equal("planet_model", (string)xml["MODEL"].Attribute("model"));
            XElement pe = xml["PLANET_OBJECT"];
            Assert.Equal("NE01", (string)pe.Attribute("nebula_element"));
            Assert.Equal("4", (string)pe.Attribute("max_slots"));
            Assert.Equal("RocketPlanet", (string)pe.Attribute("planet_type"));
        }

        [Fact]
        public void BotShipWritesItsDifficultyAndSubType()
        {
            var ship = new GameObject("Bot").AddComponent<ServerBotShipComponent>();
            XElement e = Export(ship);
            Assert.Equal("bot_ship", (string)e.Attribute("id"));
            Assert.Equal("BotShip", (string)e.Attribute("sub_type"));
            // Nothing was set on the ship, so normal is the default difficulty.
            Assert.Equal("normal", (string)e.Attribute("difficulty"));
        }

        [Fact]
        public void ExportRulesRepairIdsKeepDotsAndJoinPaths()
        {
            var db = new GameObject("Station").AddComponent<ServerDatabaseObjectComponent>();
            db.databaseID = "";
            string written = (string)Export(db).Attribute("database_id");
            // The written id must parse as a GUID, be stored on the component, and stay the same
            // on a second export.
            Assert.True(System.Guid.TryParse(written, out _));
            Assert.Equal(written, db.databaseID);
            Assert.Equal(written, (string)Export(db).Attribute("database_id"));

            var culture = CultureInfo.CurrentCulture;
            try
            {
                // de-DE uses a comma as decimal separator, so "12.50" proves the export ignores
                // the current culture. The finally block restores the culture for the tests that
                // follow.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var zone = new GameObject("SubZone").AddComponent<ServerSubZoneComponent>();
                zone.innerRadius = 12.5f;
                zone.outerRadius = 100f;
                XElement z = Export(zone);
                Assert.Equal("12.50", (string)z.Attribute("inner_radius"));
                Assert.Equal("100.00", (string)z.Attribute("outer_radius"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }

            var a = new GameObject("A");
            var b = new GameObject("B");
            b.transform.position = new Vector3(10f, 0f, 5.25f);
            var ai = new GameObject("Patrol").AddComponent<ServerFollowPathNonCombatAIComponent>();
            ai.path = new[] { a.transform, b.transform };
            XElement path = Export(ai);
            Assert.Equal("ai", (string)path.Attribute("id"));
            Assert.Equal("FollowPath", (string)path.Attribute("sub_type"));
            // Waypoint A is at the origin and B at (10, 0, 5.25). The path is their FormatVector
            // strings in path order, joined by a single ';'.
            Assert.Equal(ServerComponent.FormatVector(a.transform.position) + ";" + ServerComponent.FormatVector(b.transform.position),
                (string)path.Attribute("path"));
        }
    }
}
