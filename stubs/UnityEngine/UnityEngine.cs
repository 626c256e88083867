// Stand-in for the Unity engine (Unity 4 API): only the members that the project's scripts, its
// example and its tests call. Nothing is rendered; a draw is written as a line through Debug.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Unity lets an object stand for "it exists" in a condition.
        public static implicit operator bool(Object exists)
        {
            return (object)exists != null;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public float w;

        public static Quaternion identity
        {
            get
            {
                return new Quaternion { w = 1.0F };
            }
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public enum ScreenOrientation
    {
        LandscapeRight = 4
    }

    public enum CameraClearFlags
    {
        Depth = 3,
        Nothing = 4
    }

    public static class Screen
    {
        public static ScreenOrientation orientation { get; set; }
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>
        /// The fullscreen argument is ignored here, whereas Unity uses it to switch between
        /// fullscreen and windowed mode.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public sealed class GameObject : Object
    {
        // Every object made, so that Find can reach it as Unity's scene does.
        private static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            AddComponent<Transform>();
            all.Add(this);
        }

        public string tag { get; set; }
        public int layer { get; set; }

        public Transform transform
        {
            get
            {
                return GetComponent<Transform>();
            }
        }

        public static GameObject Find(string name)
        {
            // The newest object of that name.
            return all.FindLast(o => o.name == name);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Add(typeof(T));
        }

        public Component AddComponent(string className)
        {
            return Add(Type.GetType("UnityEngine." + className, true));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)components.Find(c => c is T);
        }

        private Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get
            {
                return gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// Setting parent here only stores it, so localPosition is kept and the world position
        /// moves with the new parent; Unity's parent setter keeps the world position and recomputes
        /// localPosition instead.
        /// </summary>
        public Transform parent { get; set; }
        public Vector3 localPosition { get; set; }

        // Rotation and scale are not modelled: a child sits at its parent's position plus its own.
        public Vector3 position
        {
            get
            {
                return parent ? parent.position + localPosition : localPosition;
            }
            set
            {
                localPosition = parent ? value - parent.position : value;
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public sealed class GUILayer : Behaviour
    {
    }

    public sealed class FlareLayer : Behaviour
    {
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; }
        public float aspect { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; }
        public int cullingMask { get; set; }
        public float farClipPlane { get; set; }
        public float nearClipPlane { get; set; }
        public float depth { get; set; }
        public bool useOcclusionCulling { get; set; }
        public bool hdr { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        public RenderTexture targetTexture { get; set; }

        /// <summary>
        /// This is always the screen's width here, even with a targetTexture set; Unity gives the
        /// pixel width of the camera's viewport on its target, which is the texture's size when one
        /// is set.
        /// </summary>
        public int pixelWidth
        {
            get
            {
                return Screen.width;
            }
        }

        public int pixelHeight
        {
            get
            {
                return Screen.height;
            }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public int antiAliasing { get; set; }
    }

    public sealed class Shader : Object
    {
        private Shader()
        {
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            if (shader == null)
            {
                throw new ArgumentNullException("shader");
            }
            this.shader = shader;
        }

        public Shader shader { get; private set; }
        public Texture mainTexture { get; set; }

        /// <summary>
        /// This always returns true and sets nothing up; Unity activates the pass for the next draw
        /// and returns false when the pass should not be rendered.
        /// </summary>
        public bool SetPass(int pass)
        {
            return true;
        }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public Vector2[] uv1 { get; set; }
        public int[] triangles { get; set; }

        /// <summary>
        /// The body is empty here; in Unity it marks the mesh as one that is updated often.
        /// </summary>
        public void MarkDynamic()
        {
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// Nothing is drawn here and rotation and layer are ignored, where Unity queues the mesh to
        /// be rendered in the current frame.
        /// </summary>
        public static void DrawMesh(Mesh mesh, Vector3 position, Quaternion rotation, Material material, int layer)
        {
            Debug.Log(string.Format(CultureInfo.InvariantCulture, "DrawMesh: {0} vertices at ({1}, {2}, {3}), shader {4}, texture {5}x{6}",
                mesh.vertices.Length, position.x, position.y, position.z, material.shader.name,
                material.mainTexture.width, material.mainTexture.height));
        }
    }

    public static class Resources
    {
        // Looks in Resources/ beside the running program for a file of that name, any extension.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
            {
                return null;
            }
            Object loaded = (Object)Activator.CreateInstance(systemTypeInstance, true);
            loaded.name = path;
            return loaded;
        }
    }
}
