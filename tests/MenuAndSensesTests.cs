/*
 * Checks the menu's start and quit commands and how the vision and hearing handicaps of Level2 to
 * Level4 show on their indicators. It also checks that the bats orbit, and that the Bezier path
 * gives points matching the cubic formula.
 */
using System.Reflection;
using Example;
using Tweens;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class MenuAndSensesTests : GameTest
    {
        [Fact]
        public void StartLoadsLevel1AfterTheTransition()
        {
            Run("start", "wait 45");
            // After 45 waits the menu is still active with its transition started; Level1 loads
            // only after ten more waits.
            Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
            Assert.Equal(true, Get<Animator>("Transition").Parameters["change"]);
            Run("wait 10");
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
            Assert.Equal(Vector2.zero, (Vector2)Find("Player").transform.position);
        }

        [Fact]
        public void QuitEndsTheGame()
        {
            Run("quit");
            Assert.True(Host.Quit);
        }

        [Theory]
        [InlineData("Level2", false, true)]
        [InlineData("Level3", true, false)]
        [InlineData("Level4", true, true)]
        public void HandicapsShowOnTheirIndicators(string level, bool vision, bool hearing)
        {
            Load(level);
            Run("wait 1");
            // A vision handicap shows as zero light and a Darkness indicator with no green. A
            // hearing handicap shows as music at 0.1 volume and a Hearing indicator with no green.
            // Controls keeps full green in every case.
            Assert.Equal(vision ? 0f : 1f, Get<Light2D>("Global Light").intensity);
            Assert.Equal(hearing ? 0.1f : 1f, Get<AudioSource>("Music").volume);
            Assert.Equal(1f, Get<SpriteRenderer>("Controls").color.g);
            Assert.Equal(vision ? 0f : 1f, Get<SpriteRenderer>("Darkness").color.g);
            Assert.Equal(hearing ? 0f : 1f, Get<SpriteRenderer>("Hearing").color.g);
        }

        [Fact]
        public void BatsCircleTheOrbit()
        {
            Load("Level1");
            Run("wait 2");
            var first = (Vector2)Find("Bat").transform.position;
            Run("wait 1");
            var second = (Vector2)Find("Bat").transform.position;
            Assert.NotEqual(first, second);
            // The bat moves between the two readings yet stays one unit from Orbit, to four
            // decimals, so it circles at radius 1.
            Assert.Equal(1f, Vector2.Distance(second, Find("Orbit").transform.position), 4);
        }

        [Fact]
        public void BezierPathFollowsTheCubicFormula()
        {
            var path = new GameObject("Path").AddComponent<BezierPath>();
            var points = new[] { new Vector2(0, 0), new Vector2(0, 4), new Vector2(4, 4), new Vector2(4, 0) };
            var transforms = System.Array.ConvertAll(points, p =>
            {
                var point = new GameObject("Point").transform;
                point.position = p;
                return point;
            });
            // The control points live in a private field, so they are set here by reflection.
            typeof(BezierPath).GetField("controlPoints", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(path, transforms);

            Assert.Equal(points[0], path.GetNextPosition(0));
            Assert.Equal(points[3], path.GetNextPosition(1));
            // At t = 0.5 the cubic weights are 1/8, 3/8, 3/8 and 1/8, so x = 3/8·4 + 1/8·4 = 2 and
            // y = 3/8·4 + 3/8·4 = 3.
            Assert.Equal(new Vector2(2, 3), path.GetNextPosition(0.5f));
            Assert.Equal(points[3], path.LastPoint);
        }
    }
}
