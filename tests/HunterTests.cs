/*
 * Drives the Hunter enemy in Level1 through host commands. It checks that the Hunter kills a
 * player who stands still, dies to a punch, stops where it aimed and looks again, and still looks
 * when placed against a wall. Each test begins after the player has walked left until the Hunter
 * reacted, then stood still.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class HunterTests : GameTest
    {
        /// <summary>
        /// Walks left from Level1's start until the Hunter winds up, then stands.
        /// </summary>
        public HunterTests()
        {
            Load("Level1");
            Run("move -1 0");
            // The Hunter's animator gains a "state" parameter once it reacts. The loop gives up
            // after 100 waits, so a Hunter that never reacts cannot hang the constructor.
            for (var i = 0; i < 100 && !Get<Animator>("Hunter").Parameters.ContainsKey("state"); i++)
                Run("wait 1");
            Run("move 0 0");
        }

        [Fact]
        public void HunterKillsAPlayerWhoStands()
        {
            var player = Find("Player");
            Assert.Contains("f player", Output("wait 60"));
            Assert.Equal(Color.yellow.b, Get<ParticleSystem>("Explosion(Clone)").main.startColor.color.b);
            Run("wait 60");
            // Build index 1 is Level1, so the level has reloaded; a different Player object
            // confirms the reload.
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.NotSame(player, Find("Player"));
        }

        [Fact]
        public void PunchKillsTheHunter()
        {
            Run("wait 30", "attack", "wait 30");
            Assert.Null(Find("Hunter"));
            Assert.NotNull(Find("Player"));
            Assert.Equal(Color.red.g, Get<ParticleSystem>("Explosion(Clone)").main.startColor.color.g);
        }

        [Fact]
        public void HunterStopsAtItsAimAndLooksAgain()
        {
            var output = Output("move 1 0", "wait 70");
            var hunter = Find("Hunter");
            Assert.Equal(-3, (int)hunter.transform.position.x);
            Assert.Equal(Vector2.zero, hunter.GetComponent<Rigidbody2D>().velocity);
            Assert.Contains("heatcrab", output);
        }

        [Fact]
        public void HunterSpawnedAgainstAWallStillLooks()
        {
            Load("Level1");
            Find("Hunter").transform.position = new Vector3(-11.5f, 0, 0);
            Assert.Contains("heatcrab", Output("move -1 0", "wait 150"));
        }
    }
}
