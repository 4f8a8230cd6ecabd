// A stand-in for the Unity engine: its objects, components, scripts and resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Copies a prefab, with its tag and components, into the scene at position.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject prefab = original as GameObject;
            GameObject copy = new GameObject(prefab.name + "(Clone)");
            copy.tag = prefab.tag;
            copy.transform.position = position;
            foreach (Component component in prefab.components)
            {
                copy.components.Add(component.CopyTo(copy));
            }
            Engine.Print(copy.name + " appears at " + position);
            return copy as T;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Creates an object in the scene being loaded or played.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// The stand-in's own: a GameObject kept out of the scene, so it neither moves nor triggers.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject prefab = new GameObject(name);
            Engine.objects.Remove(prefab);
            return prefab;
        }

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Engine.Print(name + (value ? " shown" : " hidden"));
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public string tag
        {
            get { return gameObject.tag; }
        }

        internal Component CopyTo(GameObject copy)
        {
            Component component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return new Coroutine(routine);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T();
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// The file Resources/path.* shipped beside the build output, or null where there is none.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.EnumerateFiles(folder, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, bytes = File.ReadAllBytes(file) };
        }
    }
}
