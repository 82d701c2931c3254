/*
 * Places the developer test components on fresh game objects, sets their fields as the editor
 * would, runs frames, and checks what they draw, log or change. Logged swaps Console.Out for a
 * StringWriter around an action so tests can read what was written; CharacterScreenTests uses it
 * as well. The first test also presses Escape and expects the menu button to leave the world for
 * the select-character scene.
 */
using System;
using System.IO;
using System.Linq;
using Common;
using Nebula.Client.Auction;
using Nebula.Example;
using Nebula.Test;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Nebula.Tests
{
    /// <summary>The developer's test components, each placed on an object with its fields set as the editor sets them.</summary>
    public class DeveloperComponentsTests : HostTest
    {
        /// <summary>
        /// The extra component types are passed to the GameObject constructor, so they are already
        /// on the object when T is added.
        /// </summary>
        private static T Placed<T>(string name, params Type[] with) where T : Component => new GameObject(name, with).AddComponent<T>();

        internal static string Logged(Action run)
        {
            var log = new StringWriter();
            TextWriter console = Console.Out;
            // Everything written to the console while the action runs goes into log.
            Console.SetOut(log);
            try
            {
                run();
            }
            finally
            {
                // Restored in finally, so an action that throws does not leave later tests writing
                // into this writer.
                Console.SetOut(console);
            }
            return log.ToString();
        }

        [Fact]
        public void GuiComponentsDrawEachFrameAndTheMenuButtonLeavesTheWorldForTheCharacterScreen()
        {
            Play();
            var ship = Placed<UpdateShipModel>("Ship");
            // Inspect assigns the ui field the way the editor would, before any frame runs.
            Inspect(ship, "ui", new UpdateShipModel.MyUI());
            var textures = Placed<TestGUITextures>("Textures");
            textures.skin = UnityEngine.Resources.Load<GUISkin>("UI/Skins/game");
            (textures.x, textures.y, textures.width, textures.height) = (10, 20, 64, 32);
            var lodObject = new GameObject("Rock", typeof(LODGroup), typeof(MeshRenderer));
            // Two LOD levels with screen heights 0.6 and 0.1, the first holding one renderer and
            // the second none; exactly these numbers reappear in the labels TestLODs draws.
            lodObject.GetComponent<LODGroup>().SetLODs(new[] { new LOD(0.6f, new Renderer[] { lodObject.GetComponent<MeshRenderer>() }), new LOD(0.1f, new Renderer[0]) });
            Placed<TestLODs>("Lods").testObject = lodObject;
            Placed<TestExitMenu>("ExitMenu");
            Frames(2);

            Assert.Equal("game", GUI.skin.name);
            // The ship's style must be the loaded skin's button style itself, checked by
            // reference.
            Assert.Same(GUI.skin.button, ship.ui.style);
            Assert.Contains(Host.Drawn, c => c.kind == "Box" && c.position.Equals(new Rect(10, 20, 64, 32)));
            Assert.Equal(new[] { "<color=yellow>lod: 0 height: 0.6 renderers count: 1</color>", "<color=yellow>lod: 1 height: 0.1 renderers count: 0</color>" },
                Host.Drawn.Where(c => c.kind == "Label").Select(c => c.text));
            // Before Escape, the MENU button reads as not pressed.
            Assert.False(Host.PressButton("MENU"));

            Host.TapKey(KeyCode.Escape);
            Assert.True(Host.PressButton("MENU"));
            // Waits for the scene change and for the canvas to finish loading it.
            Until(() => Application.loadedLevelName == Scenes.SelectCharacter && !Nebula.UI.MainCanvas.Get.mLoadingScene);
        }

        [Fact]
        public void FilterTogglesSetAndClearTheAuctionFiltersAndTheGroupEnablesItsToggles()
        {
            var groupObject = new GameObject("Group");
            // The object stays inactive while its fields are assigned, so the group's activation
            // code runs with parentToggle and toggles already set.
            groupObject.SetActive(false);
            var group = groupObject.AddComponent<TestFilterGroup>();
            group.parentToggle = Placed<Toggle>("All");
            group.toggles = new[] { Placed<Toggle>("Weapons"), Placed<Toggle>("Modules") };
            group.parentToggle.onValueChanged.AddListener(on => group.OnParentToggleValueChanged());
            groupObject.SetActive(true);
            // With the parent toggle off the child toggles are not interactable; clicking the
            // parent on makes them interactable.
            Assert.All(group.toggles, t => Assert.False(t.interactable));
            Host.Click(group.parentToggle.gameObject);
            Assert.All(group.toggles, t => Assert.True(t.interactable));

            var type = group.toggles[0].gameObject.AddComponent<TestObjectTypeFilter>();
            type.objectType = (AuctionObjectType)1;
            group.toggles[0].onValueChanged.AddListener(on => type.OnValueChanged());
            var workshop = group.toggles[1].gameObject.AddComponent<TestWorkshopFilter>();
            workshop.workshop = Workshop.B_GroundEngineer;
            group.toggles[1].onValueChanged.AddListener(on => workshop.OnValueChanged());
            ClientAuction auction = GameData.instance.auction;

            // The first click on each toggle adds one filter of its kind to the shared auction;
            // the second click removes it, leaving both lists empty.
            Host.Click(type.gameObject);
            Host.Click(workshop.gameObject);
            Assert.Equal((AuctionObjectType)1, ((ObjectTypeFilter)auction.filters[AuctionFilterType.ObjectType].Single()).objectType);
            Assert.Equal(Workshop.B_GroundEngineer, ((WorkshopFilter)auction.filters[AuctionFilterType.Workshop].Single()).workshop);
            Host.Click(type.gameObject);
            Host.Click(workshop.gameObject);
            Assert.Empty(auction.filters[AuctionFilterType.ObjectType]);
            Assert.Empty(auction.filters[AuctionFilterType.Workshop]);
        }

        [Fact]
        public void KeyTriggerAndRectComponentsLogWhatTheySee()
        {
            // NRes is created first, before the other components that log.
            new GameObject("NRes").AddComponent<NRes>();
            Placed<TestZoneNames>("Zones");
            var scroll = Placed<TestScrollRect>("Chat");
            var list = Placed<ScrollRect>("List");
            list.transform.SetParent(scroll.transform, false);
            var ship = Placed<TestObjectWithRigidBody>("Ship", typeof(Rigidbody), typeof(Collider));
            var rock = new GameObject("Rock", typeof(Collider));
            var rect = Placed<TestRectTransform>("Rect");
            rect.canvas = Placed<Canvas>("Canvas");

            string log = Logged(() =>
            {
                // One frame lets the components start before keys and collisions are fed in.
                Frames(1);
                Host.TapKey(KeyCode.A);
                Host.TapKey(KeyCode.Alpha1);
                Host.Meet(ship.gameObject, rock);
                Host.Part(rock, ship.gameObject);
                ((RectTransform)rect.transform).anchoredPosition = new Vector2(50, 50);
                Frames(1);
            });

            // The chat's child scroll rect ends up scrolled to the bottom, vertical position 0.
            Assert.Equal(0f, list.verticalNormalizedPosition);
            string[] lines = log.Split(Environment.NewLine);
            Assert.Contains("H1_NAME", lines);
            // The zone name is logged exactly twice.
            Assert.Equal(2, lines.Count(l => l == "Solar Gate"));
            Assert.Contains("set scroll to end", lines);
            // Start, enter and exit are logged in that order, naming the other object.
            Assert.Equal(new[] { "start rigidbody", "collider entered Rock", "collider exited Rock" }, lines.Where(l => l.Contains("rigidbody") || l.StartsWith("collider")));
            // The first containment line reports the point as contained; the last, written after
            // the rect moved to (50, 50), reports it as not contained.
            Assert.Equal("CONTAINS: (0.0, 0.0)", lines.First(l => l.Contains("ONTAINS") || l.StartsWith("not contains")));
            Assert.Equal("not contains (0.0, 0.0)", lines.Last(l => l.Contains("ONTAINS") || l.StartsWith("not contains")));
            Assert.Contains("RECT: (x:50.00, y:50.00, width:100.00, height:100.00)", lines);
        }
    }
}
