/*
 * Builds each scene's objects in code when the scene loads: build index 0 gets only a LevelLoader,
 * and any other index gets a full level plus a LevelLoader. Every object is made inactive and goes
 * into the shared Built list while its components and fields are set. Only when the whole scene
 * exists does Build activate them all and empty the list, so no component is enabled while its
 * fields are unset. MakeAssets must run first, since levels hand its GameInput and Explosion
 * object to the player and the hunter.
 */
using System.Collections.Generic;
using System.Reflection;
using Enemies;
using Interactables;
using Levels;
using Player;
using ScriptableObjects;
using Tweens;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.SceneManagement;
using PlayerInput = Core.Input.PlayerInput;

namespace Example
{
    /// <summary>
    /// Builds each scene in code, as Unity's scene loader would from the scene files: every object
    /// is made inactive, gets its components and serialized fields, and is activated at the end.
    /// </summary>
    public static class Scenes
    {
        private static GameInput _gameInput;
        private static GameObject _explosion;
        /// <summary>
        /// Objects made since the last Build; Make adds to it, and Build empties it after
        /// activating them.
        /// </summary>
        private static readonly List<GameObject> Built = new List<GameObject>();

        /// <summary>
        /// The assets every scene shares: the GameInput and the Explosion prefab.
        /// </summary>
        public static void MakeAssets()
        {
            _gameInput = ScriptableObject.CreateInstance<GameInput>();
            _explosion = new GameObject("Explosion");
            // Kept inactive as a template: Instantiate copies it and switches the copy on.
            // DontDestroyOnLoad marks it to outlive scene loads.
            _explosion.SetActive(false);
            _explosion.AddComponent<ParticleSystem>();
            Object.DontDestroyOnLoad(_explosion);
        }

        public static void Build(Scene scene)
        {
            // Index 0 is the Menu in the host's build list; every other index is a level, and the
            // index itself chooses the sense problems.
            if (scene.buildIndex == 0)
                MakeLevelLoader();
            else
                MakeLevel(scene.buildIndex);
            // Activation waits until every object of the scene exists, so references between them,
            // such as the UI to the player and the lights, are already filled.
            foreach (var gameObject in Built)
                gameObject.SetActive(true);
            // Cleared so the next scene starts from an empty list.
            Built.Clear();
        }

        private static void MakeLevel(int level)
        {
            // The punch box is a child of the player, so setting the player's position moves the
            // punch with it.
            var player = Make("Player", 0, 0, "Player");
            var punch = Add<BoxCollider2D>(Make("Punch", 0, 0, "melee attack", player));
            Add<Rigidbody2D>(player);
            // When attack turns true, cancelAnimation runs on the player 0.3 s later, about 15
            // frames of 0.02 s.
            Add<Animator>(player).AddEvent("attack", true, 0.3f, "cancelAnimation");
            Box(player, 1, 1, false);
            Add<PlayerInput>(player, "input", _gameInput);
            Add<PlayerController>(player, "targetScale", Vector3.zero, "destroyParticles", _explosion);
            Add<PlayerMovement>(player);
            Add<PlayerAnimator>(player);
            Add<PlayerMeleeAttack>(player, "attackCollider", punch, "horizontalSize", new Vector2(1, 0.5f),
                "verticalSize", new Vector2(0.5f, 1));

            Add<Key>(Box(Make("Key", 3, 0), 0.5f, 0.5f, true));
            var gate = Box(Make("Gate", 6, 0), 1, 1, true);
            Add<Animator>(gate);
            Add<FinalGate>(gate);
            Add<DeathHole>(Box(Make("Hole", 0, -3), 1, 1, true));

            var inverter = Box(Make("Inverter", 0, 3, "DirectionInverter"), 1, 1, true);
            // The audio source is added first, as the argument, then handed to the inverter's
            // field.
            Add<DirectionInverter>(inverter, "scream", new AudioClip { name = "scream" }, "audioSource", Add<AudioSource>(inverter));

            var ghost = Box(Make("Ghost", 4, 4, "Enemies"), 4, 4, true);
            Add<SpriteRenderer>(ghost);
            Add<DistanceFade>(ghost);

            var hunter = Box(Make("Hunter", -9, 0, "Enemies"), 1, 1, false);
            Add<Rigidbody2D>(hunter);
            Add<SpriteRenderer>(hunter);
            // When state becomes 1, FinishPreparation runs on the hunter 0.5 s later, about 25
            // frames.
            Add<Animator>(hunter).AddEvent("state", 1, 0.5f, "FinishPreparation");
            Add<Hunter>(hunter, "_initialDirection", 3, "distance", 5f, "jumpSpeed", 8f, "audioManager", Add<AudioSource>(hunter),
                "heatcrab", new AudioClip { name = "heatcrab" }, "particleDestroyEffect", _explosion);

            // The four walls enclose x from -12.5 to 12.5 and y from -8.5 to 8.5; the lengths of
            // 17 and 25 make the corners overlap.
            Box(Make("Wall", -12, 0, "Walls"), 1, 17, false);
            Box(Make("Wall", 12, 0, "Walls"), 1, 17, false);
            Box(Make("Wall", 0, -8, "Walls"), 25, 1, false);
            Box(Make("Wall", 0, 8, "Walls"), 25, 1, false);

            var bat = Make("Bat", -4, 5);
            // The bat is not a child of the orbit; it moves only through objectsToMove.
            Add<CirclePath>(Make("Orbit", -4, 5), "pathRadius", 1f, "objectsToMove", new[] { bat.transform });

            var music = Make("Music", 0, 0);
            Add<AudioSource>(music);
            var globalLight = Make("Global Light", 0, 0);
            Add<Light2D>(globalLight);
            // Even levels get earProblems and levels 3 and up get visionProblems: level 1 has
            // neither, 2 has hearing, 3 has vision, and 4 has both.
            Add<SenseController>(Make("SenseController", 0, 0), "audioSource", music, "globalLight", globalLight,
                "earProblems", level % 2 == 0, "visionProblems", level >= 3);
            var ui = Make("UI", 0, 0);
            Add<UI>(ui, "player", player, "audioSource", music, "globalLight", globalLight);
            foreach (var indicator in new[] { "Controls", "Darkness", "Hearing" })
                Add<SpriteRenderer>(Make(indicator, 0, 0, "Default", ui));
            // Every level gets its own LevelLoader, just as the Menu does.
            MakeLevelLoader();
        }

        private static void MakeLevelLoader()
        {
            var loader = Make("LevelLoader", 0, 0);
            var transition = Add<Animator>(Make("Transition", 0, 0, "Default", loader));
            // startAtLevel 1 and maxLevels 4 match Level1 to Level4 at build indices 1 to 4.
            Add<LevelLoader>(loader, "transition", transition, "timeToLoadScene", 1f, "startAtLevel", 1, "maxLevels", 4);
        }

        private static GameObject Make(string name, float x, float y, string layer = "Default", GameObject parent = null)
        {
            // NameToLayer gives -1 for a layer missing from the host's list, so Boot must register
            // the names first.
            var gameObject = new GameObject(name) { layer = LayerMask.NameToLayer(layer) };
            // Made inactive before any component is added, so Attach enables no behaviour until
            // Build activates the object.
            gameObject.SetActive(false);
            gameObject.transform.position = new Vector3(x, y, 0);
            // A null parent leaves the object at the root; the position is set before parenting,
            // and the parent's later moves carry the child.
            gameObject.transform.SetParent(parent?.transform);
            Built.Add(gameObject);
            return gameObject;
        }

        private static GameObject Box(GameObject gameObject, float width, float height, bool isTrigger)
        {
            var box = gameObject.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = isTrigger;
            return gameObject;
        }

        /// <summary>
        /// Sets serialized fields by name, in pairs of name and value.
        /// </summary>
        private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
        {
            var component = gameObject.AddComponent<T>();
            // Read as name then value pairs: an odd count throws IndexOutOfRangeException on the
            // last name. A name that T does not have makes GetField return null, so SetValue
            // throws NullReferenceException. Private fields declared on T are found, but private
            // fields of a base class are not.
            for (var i = 0; i < fields.Length; i += 2)
                typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .SetValue(component, fields[i + 1]);
            return component;
        }
    }
}
