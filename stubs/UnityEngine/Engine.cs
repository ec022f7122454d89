// Stand-in for Unity's player loop. Not part of Unity's API: the host's handle on the stand-in,
// with the objects of the loaded scenes and one call that runs a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();

        private static readonly List<GameObject> ToDestroy = new List<GameObject>();
        private static readonly List<(Component Owner, IEnumerator Routine)> Coroutines = new List<(Component, IEnumerator)>();
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Start where due, FixedUpdate, the physics step, Update, coroutines, then the deferred
        /// destroys and any pending scene load.
        /// </summary>
        public static void RunFrame()
        {
            foreach (var behaviour in Active<MonoBehaviour>().Where(b => !b.Started))
            {
                behaviour.Started = true;
                Send(behaviour, "Start");
            }
            // FixedUpdate and the physics step run exactly once per frame in this stub, unlike
            // Unity, which runs them on its fixed timestep and so may run them zero, one or
            // several times in a single frame.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            foreach (var (owner, routine) in Coroutines.ToArray())
                Step(owner, routine);
            foreach (var gameObject in ToDestroy.ToArray())
                Remove(gameObject);
            ToDestroy.Clear();
            SceneManager.LoadPending();
        }

        internal static void Destroy(GameObject gameObject) => ToDestroy.Add(gameObject);

        /// <summary>
        /// Every object but those kept by DontDestroyOnLoad goes.
        /// </summary>
        internal static void Unload()
        {
            foreach (var gameObject in Objects.Where(o => !o.Kept && o.transform.parent == null).ToArray())
                Remove(gameObject);
        }

        internal static void Activate(GameObject gameObject, bool active)
        {
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToArray())
            {
                if (active)
                    Enable(behaviour);
                else
                    Send(behaviour, "OnDisable");
            }
            for (var i = 0; i < gameObject.transform.childCount; i++)
            {
                var child = gameObject.transform.GetChild(i).gameObject;
                if (child.activeSelf)
                    Activate(child, active);
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
            }
            Send(behaviour, "OnEnable");
        }

        internal static void StartCoroutine(Component owner, IEnumerator routine)
        {
            Coroutines.Add((owner, routine));
            Step(owner, routine);
        }

        /// <summary>
        /// Calls the named method, private ones included, on each behaviour of an active object.
        /// </summary>
        internal static void SendToObject(GameObject gameObject, string message, params object[] args)
        {
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().ToArray())
            {
                if (gameObject.activeInHierarchy)
                    Send(behaviour, message, args);
            }
        }

        /// <summary>
        /// An exception inside a message goes to stderr and the frame goes on.
        /// </summary>
        internal static void Send(object target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!Messages.TryGetValue(key, out var method))
                Messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        internal static List<T> Active<T>() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components.OfType<T>()).ToList();

        private static void Broadcast(string message)
        {
            foreach (var behaviour in Active<MonoBehaviour>())
            {
                if (behaviour.Started && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, message);
            }
        }

        /// <summary>
        /// A coroutine stops with its owner's object, at its end, or at an exception.
        /// </summary>
        private static void Step(Component owner, IEnumerator routine)
        {
            try
            {
                if (owner.gameObject.activeInHierarchy && routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"{e.GetType().Name}: {e.Message}");
            }
            Coroutines.Remove((owner, routine));
        }

        private static void Remove(GameObject gameObject)
        {
            if (gameObject.Destroyed)
                return;
            if (gameObject.activeInHierarchy)
                Activate(gameObject, false);
            foreach (var behaviour in gameObject.Components.OfType<MonoBehaviour>().Where(b => b.Awoken))
                Send(behaviour, "OnDestroy");
            gameObject.Destroyed = true;
            Objects.Remove(gameObject);
            for (var i = 0; i < gameObject.transform.childCount; i++)
                Remove(gameObject.transform.GetChild(i).gameObject);
        }
    }
}
