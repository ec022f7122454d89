/*
 * Checks level flow through host commands: the key opens the gate and each gate leads on, with the
 * last one going to the menu; a shut gate blocks the way; and the hole restarts the level. It also
 * checks how the static event manager pairs key invokers with observers, and that repeated resets
 * reload only once. Build index 0 is the menu and 1 is Level1.
 */
using System;
using Core.Events;
using Interactables;
using Levels;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class LevelTests : GameTest
    {
        private static int Scene => SceneManager.GetActiveScene().buildIndex;

        [Fact]
        public void KeyOpensTheGateToTheNextLevel()
        {
            Load("Level1");
            Run("move 1 0", "wait 60");
            Assert.Null(Find("Key"));
            Assert.Equal(true, Get<Animator>("Gate").Parameters["open"]);
            Run("wait 100");
            Assert.Equal(2, Scene);
            // The Level2 gate's animator has no "open" parameter at all, so the value read earlier
            // belonged to the old level's gate.
            Assert.False(Get<Animator>("Gate").Parameters.ContainsKey("open"));
            Run("move 1 0", "wait 160");
            Assert.Equal(3, Scene);
        }

        [Fact]
        public void ShutGateDoesNothing()
        {
            Load("Level1");
            // With the detour upward the key is never taken, and the shut gate leaves the player
            // in Level1.
            Run("move 0 1", "wait 15", "move 1 0", "wait 120");
            Assert.NotNull(Find("Key"));
            Assert.Equal(1, Scene);
        }

        [Fact]
        public void LastGateLeadsToTheMenu()
        {
            Load("Level4");
            Run("move 1 0", "wait 110");
            Assert.Equal(0, Scene);
        }

        [Fact]
        public void HoleShrinksThePlayerAndRestartsTheLevel()
        {
            Load("Level1");
            Run("move 0 -1", "wait 40", "move 1 0", "wait 5");
            var player = Find("Player");
            // After falling in, the player is held at (0, -3) and caught part-way through
            // shrinking. The reload then puts a new Player back at the origin.
            Assert.Equal(new Vector2(0, -3), (Vector2)player.transform.position);
            Assert.InRange(player.transform.localScale.x, 0.01f, 0.99f);
            Run("wait 90");
            Assert.Equal(1, Scene);
            Assert.NotSame(player, Find("Player"));
            Assert.Equal(Vector2.zero, (Vector2)Find("Player").transform.position);
        }

        [Fact]
        public void EventManagerWiresEachPairOnceInEitherOrder()
        {
            var calls = 0;
            UnityAction observer = () => calls++;
            var first = NewKey();
            EventManager.RegisterKeyGrabbedInvoker(first);
            EventManager.RegisterKeyGrabbedObserver(observer);
            EventManager.RegisterKeyGrabbedObserver(observer);
            var second = NewKey();
            EventManager.RegisterKeyGrabbedInvoker(second);
            // Duplicate registrations must be ignored. A key registered before the observer and
            // one registered after must each reach it exactly once, so the two invokes give 2.
            EventManager.RegisterKeyGrabbedInvoker(second);
            first.OnEventActive.Invoke();
            second.OnEventActive.Invoke();
            Assert.Equal(2, calls);
            EventManager.RemoveKeyGrabbedObserver(observer);
            first.OnEventActive.Invoke();
            Assert.Equal(2, calls);
            // The event manager is static, so both keys are removed to keep them wired to nothing
            // in later tests.
            EventManager.RemoveKeyGrabbedInvoker(first);
            EventManager.RemoveKeyGrabbedInvoker(second);
        }

        [Fact]
        public void ManyDeathsReloadTheLevelOnce()
        {
            Load("Level1");
            var loads = 0;
            Action<Scene> count = _ => loads++;
            SceneManager.sceneLoaded += count;
            LevelLoader.Instance.ResetLevel();
            LevelLoader.Instance.ResetLevel();
            Run("wait 60");
            // Unsubscribing before the assert keeps the counter from outliving this test, even if
            // the assert fails.
            SceneManager.sceneLoaded -= count;
            Assert.Equal(1, loads);
        }

        private static Key NewKey()
        {
            var key = new GameObject("Key");
            key.SetActive(false);
            return key.AddComponent<Key>();
        }
    }
}
