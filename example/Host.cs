/*
 * Runs the game from typed commands. On the first call, Boot fills the layer and scene lists,
 * hooks scene loading to Scenes.Build and the quitting event to the Quit flag; every call then
 * loads the Menu. Execute turns each line into a LevelLoader call, an input action value, or a run
 * of frames. After a wait it prints the active scene and each object active in the hierarchy, with
 * the components the screen would show. The read loop stops once Quit is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Levels;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// The host's part: the project's layers and build list, typed commands as input and button
    /// clicks, frames, and what the screen would show.
    /// </summary>
    public static class Host
    {
        public static bool Quit { get; private set; }

        /// <summary>
        /// Keeps the list fills and event hooks to the first Boot; a second run would add the
        /// layers and scenes again and subscribe Scenes.Build twice, building each scene twice.
        /// </summary>
        private static bool _booted;

        /// <summary>
        /// Sets the engine up once, then loads the Menu.
        /// </summary>
        public static void Boot()
        {
            // Cleared on every Boot, so booting again after a quit lets commands run again.
            Quit = false;
            if (!_booted)
            {
                _booted = true;
                // The order is the layer index: NameToLayer returns a name's position here, so
                // "Default" is 0 and "melee attack" is 5, and an unlisted name gives -1.
                LayerMask.LayerNames.AddRange(new[] { "Default", "Player", "Walls", "Enemies", "DirectionInverter", "melee attack" });
                // Positions are build indices: Menu is 0, which Scenes.Build treats as the menu,
                // and Level1 to Level4 are 1 to 4.
                SceneManager.ScenesInBuild.AddRange(new[] { "Menu", "Level1", "Level2", "Level3", "Level4" });
                SceneManager.sceneLoaded += Scenes.Build;
                Application.quitting += () => Quit = true;
                Scenes.MakeAssets();
            }
            Load("Menu");
        }

        public static void Load(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
            // One frame is run straight after every load, the Menu's included.
            Engine.RunFrame();
        }

        public static void Execute(string line)
        {
            // Empty entries are dropped, so extra spaces do no harm; a blank line gives no words,
            // FirstOrDefault gives null, no case matches, and the line is reported as unreadable.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                // Each case demands its exact word count, so "start now" falls through to the
                // error line.
                case "start" when words.Length == 1:
                    LevelLoader.Instance.StartGame();
                    return;
                case "quit" when words.Length == 1:
                    LevelLoader.Instance.ExitGame();
                    return;
                // Numbers use the invariant culture: "move 1 -0.5" sets Move to (1, -0.5), while
                // "move 1,5 0" fails, since Float style allows no comma.
                case "move" when words.Length == 3 && TryRead(words[1], out var x) && TryRead(words[2], out var y):
                    InputAction.SetValue("Move", new Vector2(x, y));
                    return;
                case "attack" when words.Length == 1:
                    // This only sets the value; frames pass only on wait.
                    InputAction.SetValue("Attack", 1f);
                    return;
                // A negative or non-numeric count falls to the error line; "wait 0" runs no frame
                // but still prints.
                case "wait" when words.Length == 2 && int.TryParse(words[1], out var frames) && frames >= 0:
                    // Stops early once quitting sets Quit, so the loop ends after the frame that
                    // quit.
                    for (var i = 0; i < frames && !Quit; i++)
                        Engine.RunFrame();
                    Print();
                    return;
            }
            // Any line that no case takes, including known words with wrong arguments, goes to
            // standard error, leaving standard output to Print.
            Console.Error.WriteLine($"can't read: {line}");
        }

        private static bool TryRead(string word, out float value) =>
            float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

        private static void Print()
        {
            var scene = SceneManager.GetActiveScene();
            Console.WriteLine($"scene {scene.buildIndex} {scene.name}");
            // Objects under an inactive parent are left out too, since activeInHierarchy checks
            // the parents.
            foreach (var gameObject in Engine.Objects.Where(o => o.activeInHierarchy))
                Console.WriteLine("  " + Describe(gameObject));
        }

        private static string Describe(GameObject gameObject)
        {
            // The cast to Vector2 drops z and prints two decimals, as "(3.00, 0.00)".
            var shows = new List<string> { $"{gameObject.name} at {(Vector2)gameObject.transform.position}" };
            var scale = gameObject.transform.localScale;
            // Scale is listed only when x or y differs from 1; z is ignored.
            if (scale.x != 1 || scale.y != 1)
                shows.Add($"scale {scale}");
            var sprite = gameObject.GetComponent<SpriteRenderer>();
            if (sprite)
                shows.Add($"colour {sprite.color}" + (sprite.flipX ? " flipped" : ""));
            var light = gameObject.GetComponent<Light2D>();
            if (light)
                shows.Add($"intensity {light.intensity}");
            var audio = gameObject.GetComponent<AudioSource>();
            if (audio)
                shows.Add($"volume {audio.volume}");
            var particles = gameObject.GetComponent<ParticleSystem>();
            if (particles)
                shows.Add($"particles {particles.main.startColor.color}");
            var animator = gameObject.GetComponent<Animator>();
            // An animator is shown only after at least one parameter has been set.
            if (animator && animator.Parameters.Count > 0)
                shows.Add("animator " + string.Join(" ", animator.Parameters.Select(p => $"{p.Key}={p.Value}")));
            return string.Join(", ", shows);
        }
    }
}
