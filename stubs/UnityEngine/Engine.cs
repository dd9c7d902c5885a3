// Stand-in for the Unity engine, which cannot run here: the members the scripts and the example
// call, doing their work in plain C#, plus Host, the frame loop that Unity keeps to itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original)
        {
            // Copies the object and its children, then points the copies' fields that reached into
            // the original at the matching copies.
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = original.CopyInto(map);
            foreach (Object o in map.Values)
            {
                for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object target && map.ContainsKey(target))
                        {
                            f.SetValue(o, map[target]);
                        }
                    }
                }
                if (o is Transform transform)
                {
                    transform.children = transform.children.ConvertAll(child => (Transform)map[child]);
                }
                if (o is Animator animator)
                {
                    animator.triggers = new List<string>(animator.triggers);
                }
            }
            copy.transform.parent = null;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        public static void Destroy(Object obj, float t)
        {
            // The cast limits this stub to whole objects; a component passed here throws, whereas
            // Unity's Destroy also removes a single component.
            Host.pending.Add(((GameObject)obj, Host.clock + t));
        }
    }

    public class GameObject : Object
    {
        public string name;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Host.scene.Add(this);
            // Every object gets a RectTransform here, while Unity gives a new GameObject a plain
            // Transform unless a UI component adds a RectTransform.
            AddComponent<RectTransform>();
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            // This compares exact names only, whereas Unity's Find also accepts a path with '/'
            // and skips inactive objects.
            return Host.scene.Find(o => o.name == name);
        }

        internal GameObject CopyInto(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.components = components.ConvertAll(c => c.Copy());
            map[this] = copy;
            for (int i = 0; i < components.Count; i++)
            {
                map[components[i]] = copy.components[i];
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyInto(map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            // Passing null throws here, while Unity's SetParent(null) moves the object to the
            // scene root.
            p.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 anchoredPosition3D;

        public Vector2 anchoredPosition
        {
            get => new Vector2(anchoredPosition3D.x, anchoredPosition3D.y);
            set => anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z);
        }
    }

    public class Animator : Component
    {
        public List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads path.txt from the Resources folder copied beside the built program.
        public static T Load<T>(string path) where T : Object
        {
            // This reads a .txt file from disk beside the program and gives null for any type
            // other than TextAsset, unlike Unity, which loads from the built assets.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } as T : null;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b) : this(r, g, b, 1)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
        }
    }

    /// <summary>
    /// What the engine does around the scripts: the scene's objects, their Start and Update calls,
    /// and the destroys that come due.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<(GameObject obj, double due)> pending = new List<(GameObject, double)>();
        internal static double clock;
        static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>Empties the scene, as loading a new one does.</summary>
        public static void NewScene()
        {
            scene.Clear();
            pending.Clear();
            started.Clear();
        }

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab asset.</summary>
        public static void Prefab(GameObject root)
        {
            scene.Remove(root);
            foreach (Transform child in root.transform.children)
            {
                Prefab(child.gameObject);
            }
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> scripts = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (started.Add(script))
                {
                    Call(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                Call(script, "Update");
            }
            clock += deltaTime;
            List<GameObject> due = pending.Where(p => p.due <= clock).Select(p => p.obj).ToList();
            pending.RemoveAll(p => p.due <= clock);
            foreach (GameObject obj in due)
            {
                // A destroyed object leaves its parent and the scene, with its children.
                obj.transform.parent?.children.Remove(obj.transform);
                Prefab(obj);
            }
        }

        static void Call(MonoBehaviour script, string method)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }
}
