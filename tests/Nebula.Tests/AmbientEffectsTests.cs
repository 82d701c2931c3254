/*
 * Tests that step frames through the host and check the ambient effect components: the Lighting
 * flash's delay, fade and stop, the menu ship's turning and speed, the world's debris scroll,
 * asteroid spin, heading line and shield scroll, and OrbitThis circling its parent. Each test
 * builds or plays a scene, runs a set number of frames and then compares positions, rotations,
 * intensities or material values.
 */
using Nebula.Effects;
using Nebula.Example;
using Nebula.Unity;
using UnityEngine;
using Xunit;

namespace Nebula.Tests
{
    public class AmbientEffectsTests : HostTest
    {
        /// <summary>
        /// The object is built inactive and the Lighting fields are set before activation, so they
        /// are already in place when the component wakes.
        /// </summary>
        private static (GameObject, Light) LitObject(bool flash)
        {
            var go = new GameObject("Flash", typeof(Light));
            go.SetActive(false);
            var lighting = go.AddComponent<Lighting>();
            lighting.flashFlg = flash;
            lighting.flashTimer = 0.25f;
            lighting.lighting = 3f;
            go.SetActive(true);
            return (go, go.GetComponent<Light>());
        }

        [Fact]
        public void LightingFlashesAfterItsDelayThenFadesAndStops()
        {
            var (_, light) = LitObject(true);

            // With the flash delay of 0.25 the light stays off through two frames and turns on in
            // the third, still at intensity 1.
            Frames(2);
            Assert.False(light.enabled);
            Assert.Equal(1f, light.intensity);

            Frames(1);
            Assert.True(light.enabled);
            Assert.Equal(1f, light.intensity);

            Frames(1);
            Assert.Equal(1f - 3f * Step, light.intensity, 4);

            // Ten more frames give a total drop of only three steps of 3 × Step, so the fade runs
            // for three frames and then stops.
            Frames(10);
            Assert.Equal(1f - 3 * 3f * Step, light.intensity, 4);
        }

        [Fact]
        public void LightingWithoutFlashFadesFromTheFirstFrame()
        {
            var (_, light) = LitObject(false);
            Frames(1);
            Assert.True(light.enabled);
            Assert.Equal(1f - 3f * Step, light.intensity, 4);
        }

        [Fact]
        public void TheMenuShipTurnsAndSpeedsUpTowardPointsNearTheCentre()
        {
            Play();
            var ship = Find<LoginShipBot>();
            Frames(4);
            Assert.InRange(ship.GetComponent<Rigidbody>().velocity.magnitude, 0.1f, 10f);
            Assert.NotEqual(Quaternion.identity, ship.transform.rotation);
        }

        [Fact]
        public void TheWorldsDebrisScrollsTheAsteroidSpinsTheShipShowsItsHeadingAndAShieldScrolls()
        {
            ToCharacterScreen();
            Servers.Skills = new[] { (0x45D, 2f, false, 0f) };
            var ship = PlayCharacter();
            var piece = Find<Debris>().transform.GetChild(0);
            var asteroid = WorldObjectTests.Object(Common.ItemType.asteroid, "asteroid-B1").View.GetComponentInChildren<RotateAroundLocalZ>().transform;
            Vector3 at = piece.position;
            Quaternion turned = asteroid.localRotation;
            Frames(8);
            // Over 8 frames the debris piece moves back 1 in z, and the asteroid turns by 1
            // degree.
            Assert.Equal(at.z - 1f, piece.position.z, 3);
            Assert.Equal(1f, Quaternion.Angle(turned, asteroid.localRotation), 2);
            var heading = ship.View.GetComponentInChildren<PlayerRotator>().GetComponent<LineRenderer>();
            Assert.Equal(ship.View.transform.position + ship.View.transform.forward * 30f, heading.GetPosition(1));

            WorldObjectTests.UseSkill(null, 0);
            // The shield appears some frames after the skill is used, so the test waits for it
            // before reading the material.
            Until(() => ship.View.GetComponentInChildren<Shield2>() != null);
            var shield = ship.View.GetComponentInChildren<Shield2>().GetComponent<Renderer>().material;
            float offset = shield.GetFloat("_Offset");
            Frames(2);
            Assert.Equal(offset + 0.125f, shield.GetFloat("_Offset"), 3);
        }

        [Fact]
        public void OrbitCirclesItsParentInTheXZPlaneAtTheParentsHeight()
        {
            var center = new GameObject("Planet");
            center.transform.position = new Vector3(0, 5, 0);
            var moon = new GameObject("Moon");
            moon.transform.position = new Vector3(3, 9, 4);
            moon.SetActive(false);
            var orbit = moon.AddComponent<OrbitThis>();
            Inspect(orbit, "parent", center.transform);
            Inspect(orbit, "speed", Mathf.PI / 2f);
            moon.SetActive(true);

            Frames(8);
            // The radius is the full 3D distance, sqrt(9 + 16 + 16) ≈ 6.403, yet the moon ends at
            // the parent's height. At speed π/2, 8 frames bring it to x = 0, z = radius.
            float radius = Vector3.Distance(new Vector3(3, 9, 4), new Vector3(0, 5, 0));
            Vector3 p = moon.transform.position;
            Assert.Equal(0f, p.x, 3);
            Assert.Equal(5f, p.y, 3);
            Assert.Equal(radius, p.z, 3);

            // Moving the centre checks that the orbit follows the parent's current position and
            // height, keeping the same radius.
            center.transform.position = new Vector3(10, -2, 0);
            Frames(8);
            p = moon.transform.position;
            Assert.Equal(-2f, p.y, 3);
            Assert.Equal(radius, Vector3.Distance(p, center.transform.position), 3);
        }
    }
}
