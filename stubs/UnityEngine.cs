// Stands in for the Unity engine and TextMeshPro, so that the game's scripts build and run with .NET outside Unity.
// It holds only the members that the scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    public class Object {
        public string name { get; set; }

        /// <summary>
        /// Unlike Unity, the clone keeps the original name with no "(Clone)" suffix, ignores the
        /// rotation, copies no children and gets no Awake.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            GameObject clone = new GameObject(original.name);
            clone.transform.position = position;
            foreach (Component component in original.components) {
                Component copy = clone.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) {
                        field.SetValue(copy, field.GetValue(component));
                    }
                }
            }
            return clone;
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            // The Transform is not in the components list, so GetComponent<Transform>() gives null
            // here, unlike Unity.
            transform = new Transform { gameObject = this };
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component component in components) {
                if (component is T found) {
                    return found;
                }
            }
            return default;
        }

        public void SetActive(bool value) {
            activeSelf = value;
        }

        public void SendMessage(string methodName) {
            foreach (Component component in components) {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A component without the method is skipped silently; Unity by default logs an
                // error when no component receives the message.
                method?.Invoke(component, null);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position;
        Transform parent;

        public Transform root => parent == null ? this : parent.root;

        public void SetParent(Transform parent) {
            this.parent = parent;
        }
    }

    public class MonoBehaviour : Component {
        public void StartCoroutine(IEnumerator routine) {
            // Runs the whole iterator at once and ignores what it yields, where Unity resumes it
            // over later frames.
            while (routine.MoveNext()) { }
        }
    }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public class TextAsset : Object {
        public string text { get; }

        public TextAsset(string text) {
            this.text = text;
        }
    }

    public class SerializeField : Attribute { }

    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Vector2 { }

    public struct Quaternion {
        public static Quaternion identity;
    }

    public static class Mathf {
        // Gradient noise: a unit gradient hashed from each corner of the unit square, blended with a smooth fade.
        public static float PerlinNoise(float x, float y) {
            int x0 = FloorToInt(x), y0 = FloorToInt(y);
            float fx = x - x0, fy = y - y0;
            float u = fx * fx * fx * (fx * (fx * 6 - 15) + 10), v = fy * fy * fy * (fy * (fy * 6 - 15) + 10);
            float bottom = Lerp(Gradient(x0, y0, fx, fy), Gradient(x0 + 1, y0, fx - 1, fy), u);
            float top = Lerp(Gradient(x0, y0 + 1, fx, fy - 1), Gradient(x0 + 1, y0 + 1, fx - 1, fy - 1), u);
            return Lerp(bottom, top, v) / 1.4142f + 0.5f;
        }

        static float Gradient(int x, int y, float dx, float dy) {
            int hash = x * 374761393 + y * 668265263;
            hash = (hash ^ (hash >> 13)) * 1274126177;
            double angle = (hash & 1023) * Math.PI / 512;
            return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
        }

        static float Lerp(float a, float b, float t) {
            return a + (b - a) * t;
        }

        public static float Pow(float f, float p) {
            return (float)Math.Pow(f, p);
        }

        public static int FloorToInt(float f) {
            return (int)Math.Floor(f);
        }
    }

    public static class Random {
        static System.Random random = new System.Random();

        public static void InitState(int seed) {
            random = new System.Random(seed);
        }

        public static int Range(int min, int max) {
            return random.Next(min, max);
        }
    }

    public static class Time {
        /// <summary>
        /// Wall-clock seconds since process start and a fixed 0.02 step, where Unity's values come
        /// from frames.
        /// </summary>
        public static float time => (float)(DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime).TotalSeconds;
        public static float deltaTime => 0.02f;
    }

    public static class JsonUtility {
        public static T FromJson<T>(string json) {
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }
}

namespace UnityEngine.Events {
    public class UnityEvent { }
}

namespace TMPro {
    public class TMP_Text : UnityEngine.MonoBehaviour {
        public string text;
    }
}
