// Stand-in for the Unity components that the game's scripts call: SpriteRenderer, AudioSource,
// AudioClip, ParticleSystem and Animator. They hold what they would show or play, for the host to
// print; nothing renders or sounds.
using System.Collections.Generic;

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

        private void Set(string name, object value)
        {
            Parameters[name] = value;
        }
    }
}
