// Stand-in for the Unity components that the game's scripts call: SpriteRenderer, AudioSource,
// AudioClip, ParticleSystem and Animator. They hold what they would show or play, for the host to
// print; nothing renders or sounds.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume { get; set; } = 1f;

        /// <summary>
        /// The speaker's part: says what plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log($"{gameObject.name} plays {clip.name}");
    }

    public class ParticleSystem : Component
    {
        private MinMaxGradient _startColor;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            /// <summary>
            /// Written through to the system.
            /// </summary>
            public MinMaxGradient startColor
            {
                get => _system._startColor;
                set => _system._startColor = value;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }
        }
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<int, string> Names = new Dictionary<int, string>();
        private readonly List<(string Parameter, object Value, float Delay, string Method)> _events =
            new List<(string, object, float, string)>();

        /// <summary>
        /// The parameters by name, for the host to read.
        /// </summary>
        public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();

        public static int StringToHash(string name)
        {
            Names[name.GetHashCode()] = name;
            return name.GetHashCode();
        }

        public void SetBool(string name, bool value) => Set(name, value);
        public void SetBool(int id, bool value) => Set(Names[id], value);
        public void SetFloat(int id, float value) => Set(Names[id], value);
        public void SetInteger(string name, int value) => Set(name, value);

        /// <summary>
        /// Stands for an event in a clip: calls the method on this object delay seconds after the
        /// parameter changes to the value. Set by the host.
        /// </summary>
        public void AddEvent(string parameter, object value, float delay, string method) =>
            _events.Add((parameter, value, delay, method));

        private void Set(string name, object value)
        {
            var changed = !Equals(Parameters.GetValueOrDefault(name), value);
            Parameters[name] = value;
            foreach (var clipEvent in _events.Where(e => changed && e.Parameter == name && Equals(e.Value, value)))
                Engine.StartCoroutine(this, Fire(clipEvent.Delay, clipEvent.Method));
        }

        private IEnumerator Fire(float delay, string method)
        {
            for (var time = 0f; time < delay; time += Time.deltaTime)
                yield return null;
            Engine.SendToObject(gameObject, method);
        }
    }
}
