// A plain stand-in for the Unity engine (UnityEngine): only the members that the start menu, example/
// and tests/ call, so that they build and run without Unity. The engine itself is not rebuilt here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // A shallow copy that shares the original's component list and transform, unlike
            // Unity, which clones the object's components and children as well.
            T copy = (T)original.MemberwiseClone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which removes the object after t seconds.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            //no scene is kept here, so there is nothing to take it out of
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf;//no parents here

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)//as the engine calls Awake and Start, and a Button its OnClick
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= behaviour.Call(methodName);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private readonly List<string> invoking = new List<string>();//methods still waiting for their time

        internal bool Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, null);
            return method != null;
        }

        public void Invoke(string methodName, float time)
        {
            lock (invoking)
            {
                invoking.Add(methodName);
            }
            // The delayed call runs on a thread-pool thread, unlike Unity, which runs it on the
            // main thread in its frame loop.
            Task.Delay(TimeSpan.FromSeconds(time)).ContinueWith(_ =>
            {
                try
                {
                    Call(methodName);
                }
                finally
                {
                    lock (invoking)
                    {
                        invoking.Remove(methodName);
                    }
                }
            });
        }

        public bool IsInvoking()
        {
            lock (invoking)
            {
                return invoking.Count > 0;
            }
        }

        public bool IsInvoking(string methodName)
        {
            lock (invoking)
            {
                return invoking.Contains(methodName);
            }
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class Transform : Component
    {
    }

    public class AudioSource : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class Animator : Behaviour//keeps the parameters; the controller that plays them is engine art
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public static class Resources
    {
        public static Object Load(string path)//untyped loads here are prefabs
        {
            return Load<GameObject>(path);
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new T { name = Path.GetFileNameWithoutExtension(file) };//null where there is none, as in Unity
        }
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.GetCurrentDirectory();//set by the host
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive)
        {
            return System.Random.Shared.Next(minInclusive, maxExclusive);
        }
    }

    // Stands in for the JNI bridge and for the game's Android activity, which shows the ads: a call is
    // only printed.
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            // Gives a new object named after the field, unlike Unity, which reads the Java static
            // field through JNI.
            return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
