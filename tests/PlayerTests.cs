/*
 * Checks the player in a freshly loaded Level1: movement speed and stopping, animator parameters,
 * and where the punch appears and how long it lasts. It also checks the inverter, the ghost fading
 * with distance, and input snapping and inversion, and it tests the Timer utility on its own.
 */
using System;
using Core.Input;
using UnityEngine;
using Utils;
using Xunit;

namespace Tests
{
    public class PlayerTests : GameTest
    {
        public PlayerTests()
        {
            Load("Level1");
        }

        private static Vector2 PlayerPosition => Find("Player").transform.position;

        [Fact]
        public void PlayerMovesThreeUnitsASecondAndStops()
        {
            Run("move -1 0", "wait 25");
            // -1.5 is three units a second for half a second. After stopping, five more waits must
            // leave x unchanged.
            Assert.Equal(-1.5f, PlayerPosition.x, 3);
            Run("move 0 0", "wait 5");
            Assert.Equal(-1.5f, PlayerPosition.x, 3);
        }

        [Fact]
        public void AnimatorFollowsFacingAndRunning()
        {
            var animator = Get<Animator>("Player");
            Run("move 1 0", "wait 1");
            Assert.Equal(true, animator.Parameters["running"]);
            // 0.8 is the direction value for facing right, and it is kept after the player stops.
            Assert.Equal(0.8f, animator.Parameters["direction"]);
            Run("move 0 0", "wait 1");
            Assert.Equal(false, animator.Parameters["running"]);
            Assert.Equal(0.8f, animator.Parameters["direction"]);
        }

        [Fact]
        public void AttackShowsThePunchAheadThenHidesIt()
        {
            Load("Level1");
            // Stepping up and then stopping leaves the last direction as up, which is where the
            // punch must appear.
            Run("move 0 1", "wait 1", "move 0 0", "wait 1");
            Assert.Null(Find("Punch"));
            // Output captures everything printed, so this also checks that the attack prints
            // nothing else.
            Assert.Equal("attack" + Environment.NewLine, Output("attack"));
            var punch = Find("Punch").GetComponent<BoxCollider2D>();
            Assert.Equal(PlayerPosition + Vector2.up, (Vector2)punch.transform.position);
            Assert.Equal(new Vector2(0.5f, 1), punch.size);
            Assert.Equal(true, Get<Animator>("Player").Parameters["attack"]);
            Run("wait 20");
            // The attack parameter clears within 20 waits, but the punch collider lasts longer and
            // is gone by 30.
            Assert.Equal(false, Get<Animator>("Player").Parameters["attack"]);
            Assert.NotNull(Find("Punch"));
            Run("wait 10");
            Assert.Null(Find("Punch"));
        }

        [Fact]
        public void InverterInvertsTheControlsForThreeSeconds()
        {
            var controls = Get<SpriteRenderer>("Controls");
            Assert.Contains("Inverter plays scream", Output("move 0 1", "wait 40"));
            Assert.Equal(Color.red.g, controls.color.g);
            var y = PlayerPosition.y;
            // With the controls inverted, pressing up for ten waits moves the player down.
            Run("move 0 1", "wait 10", "move 0 0");
            Assert.True(PlayerPosition.y < y);
            // The ten waits above and these 150 together must cover the three seconds of
            // inversion, after which the indicator is white again.
            Run("wait 150");
            Assert.Equal(Color.white.g, controls.color.g);
        }

        [Fact]
        public void GhostFadesWithThePlayersDistance()
        {
            var ghost = Get<SpriteRenderer>("Ghost");
            Run("move 1 0", "wait 30", "move 0 1");
            // The loop stops as soon as the ghost is fully opaque, giving up after 60 waits.
            for (var i = 0; i < 60 && ghost.color.a < 1; i++)
                Run("wait 1");
            Assert.Equal(1f, ghost.color.a);
            Run("wait 2");
            var far = ghost.color.a;
            Run("wait 30");
            Assert.True(ghost.color.a > far);
            Run("move 0 -1", "wait 60");
            Assert.Equal(0.2f, ghost.color.a);
        }

        [Fact]
        public void InputSnapsVerticalInvertsAfterAndKeepsTheLastDirection()
        {
            var input = Get<PlayerInput>("Player");
            Run("move 0.7 0.3");
            // Vertical input wins: (0.7, 0.3) snaps to up even though its x is larger, and (0.2,
            // -0.1) snaps to down.
            Assert.Equal(Vector2.up, input.Direction);
            Run("move 0.2 -0.1");
            Assert.Equal(Vector2.down, input.Direction);
            Run("move 0 0");
            Assert.False(input.HasDirection);
            Assert.Equal(Vector2.down, input.LastDirection);
            input.InvertDirection(3);
            Run("move 0.7 0.3");
            Assert.Equal(Vector2.down, input.Direction);
        }

        [Fact]
        public void TimerIgnoresZeroDurationAndChangesWhileRunning()
        {
            var timer = new Timer();
            var finished = 0;
            timer.OnTimerFinish.AddListener(() => finished++);
            // Before any Duration is set, running and updating must not finish the timer.
            timer.Run();
            timer.Update();
            Assert.False(timer.Finished);
            timer.Duration = 0.04f;
            timer.Run();
            // Raising Duration after Run still lets the timer finish on the second Update, with
            // the listener called once.
            timer.Duration = 1f;
            timer.Update();
            timer.Update();
            Assert.True(timer.Finished);
            Assert.Equal(1, finished);
            // With Run as a listener, the timer restarts on each finish, so four Updates add two
            // finishes and take the count from 1 to 3.
            timer.OnTimerFinish.AddListener(timer.Run);
            timer.Run();
            timer.Update();
            timer.Update();
            timer.Update();
            timer.Update();
            Assert.Equal(3, finished);
        }
    }
}
