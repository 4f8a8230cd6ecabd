// A stand-in for the Unity engine: its frame loop, clock, buttons and scene loading. It draws and
// sounds nothing; what a player would see or hear is printed instead.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own frame loop: one frame per call of Frame, in the order that the scripts
    /// rely on: buttons, physics, Start, Update, animators, coroutines, then Destroy and LoadScene.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Where what a player would see or hear goes, one line each, after the frame's time.
        /// </summary>
        public static TextWriter output = Console.Out;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyed = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static bool loading;

        internal static void Print(string seen)
        {
            if (!loading)
            {
                output.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + seen);
            }
        }

        /// <summary>
        /// Loads the scene asked for, then runs one frame per line of input: the names of the
        /// buttons pressed down in that frame, space-separated.
        /// </summary>
        public static void Run(TextReader input)
        {
            Time.frameCount = 0;
            EndOfFrame();
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Frame(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
        }

        public static void Frame(params string[] buttons)
        {
            Time.frameCount++;
            Input.down = new HashSet<string>(buttons);
            GameObject[] live = objects.Where(o => o.activeSelf).ToArray();

            foreach (Rigidbody2D body in Components<Rigidbody2D>(live))
            {
                body.gameObject.transform.position += body.velocity * Time.deltaTime;
            }
            Collider2D[] colliders = Components<Collider2D>(live).ToArray();
            foreach (Collider2D trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider2D other in colliders.Where(c => c != trigger))
                {
                    float reach = trigger.radius + other.radius;
                    if (Vector3.Distance(trigger.gameObject.transform.position, other.gameObject.transform.position) >= reach)
                    {
                        touching.Remove((trigger, other));
                    }
                    else if (touching.Add((trigger, other)))
                    {
                        Send(trigger.gameObject, "OnTriggerEnter2D", other);
                    }
                }
            }

            MonoBehaviour[] behaviours = Components<MonoBehaviour>(live).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Send(behaviour, "Update");
            }

            foreach (Animator animator in Components<Animator>(live))
            {
                animator.Advance();
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (Time.time >= coroutine.resumeAt - 0.001f)
                {
                    coroutine.Resume();
                }
            }
            EndOfFrame();
        }

        private static void EndOfFrame()
        {
            foreach (GameObject gone in destroyed.OfType<GameObject>().Where(objects.Remove))
            {
                Print(gone.name + " destroyed");
            }
            destroyed.Clear();

            string scene = SceneManager.pending;
            if (scene != null)
            {
                SceneManager.pending = null;
                objects.Clear();
                coroutines.Clear();
                touching.Clear();
                loading = true;
                SceneManager.scenes[scene]();
                loading = false;
                Print("scene " + scene + " loaded");
                foreach (AudioSource source in Components<AudioSource>(objects).Where(s => s.playOnAwake))
                {
                    source.Play();
                }
            }
        }

        private static IEnumerable<T> Components<T>(IEnumerable<GameObject> from)
        {
            return from.SelectMany(o => o.components).OfType<T>();
        }

        /// <summary>
        /// Calls a message method, private or public, as Unity does.
        /// </summary>
        private static void Send(Component component, string message, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, args);
        }

        private static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>())
            {
                Send(behaviour, message, args);
            }
        }
    }

    /// <summary>
    /// A running coroutine: it resumes in the first frame at or past resumeAt.
    /// </summary>
    public sealed class Coroutine
    {
        private readonly IEnumerator routine;
        internal float resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
            Engine.coroutines.Add(this);
            Resume();
        }

        internal void Resume()
        {
            if (routine.MoveNext())
            {
                resumeAt = Time.time + ((WaitForSeconds)routine.Current).seconds;
            }
            else
            {
                Engine.coroutines.Remove(this);
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }

        public static float deltaTime
        {
            get { return 0.05f; }
        }

        public static float time
        {
            get { return frameCount * deltaTime; }
        }
    }

    /// <summary>
    /// The buttons pressed down in this frame only.
    /// </summary>
    public static class Input
    {
        internal static HashSet<string> down = new HashSet<string>();

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        public static void ResetInputAxes()
        {
            down.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The stand-in's own: the scenes that the start program registered, each built by its method.
        /// </summary>
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        internal static string pending;

        /// <summary>
        /// Takes effect at the end of the frame, replacing every object of the current scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
