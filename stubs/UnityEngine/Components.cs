// A stand-in for the Unity engine: the components the scripts use. Sounds and animations are
// placeholders that print what a player would hear or see.
using System.Globalization;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// A circle: two colliders overlap when their centres are closer than the sum of their radii.
    /// </summary>
    public class Collider2D : Component
    {
        public bool isTrigger;

        /// <summary>
        /// The stand-in's own, set by the scene.
        /// </summary>
        public float radius;
    }

    /// <summary>
    /// A state machine that rests in defaultState; each trigger plays a one-second clip named
    /// after it, then goes back.
    /// </summary>
    public class Animator : Component
    {
        /// <summary>
        /// The stand-in's own, set by the scene.
        /// </summary>
        public string defaultState;

        private string clip;
        private float played;

        public void SetTrigger(string name)
        {
            clip = name;
            played = 0f;
            Engine.Print(gameObject.name + " trigger " + name);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(clip ?? defaultState, played);
        }

        internal void Advance()
        {
            if (clip != null && (played += Time.deltaTime) >= 1f)
            {
                clip = null;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return state == name;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool playOnAwake;
        private float level = 1f;

        public float volume
        {
            get { return level; }
            set
            {
                if (level != value)
                {
                    level = value;
                    Engine.Print(gameObject.name + " volume " + value.ToString(CultureInfo.InvariantCulture));
                }
            }
        }

        public void Play()
        {
            Engine.Print(gameObject.name + " plays " + clip.name);
        }

        public void Stop()
        {
            Engine.Print(gameObject.name + " stops");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        private string shown;

        public string text
        {
            get { return shown; }
            set
            {
                shown = value;
                Engine.Print(gameObject.name + " shows \"" + value + "\"");
            }
        }
    }
}
