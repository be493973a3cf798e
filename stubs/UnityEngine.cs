// Stand-in for Unity's UnityEngine, not the engine itself: only the members that src/ calls, plus
// what the host in example/ needs to run them. It keeps the object tree, the life cycle, copies of
// prefabs, transforms, time, input and coroutines; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// As in Unity, a destroyed object compares equal to null.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>
        /// Copies the whole tree of a GameObject (or of a component's object): new components with
        /// their serialized fields copied, references inside the tree pointed at the copies. The
        /// copy gets Awake if it is active; Start waits for the next frame.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // A ScriptableObject, Material or any other Object that is neither a GameObject nor a
            // Component fails this cast here, while Unity's Instantiate copies any Object.
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component from)
                    CopyFields(from, (Component)pair.Value, map);
            clone.transform.Attach(parent);
            if (clone.activeInHierarchy)
                clone.Awaken();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType(), true));
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Skip(1))
                map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(field))
                        field.SetValue(to, Copy(field.GetValue(from), field.FieldType, map));
        }

        static bool Serialized(FieldInfo field)
        {
            var type = field.FieldType;
            var element = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : type;
            // Fields whose type is one of the program's own [Serializable] classes, or a list of
            // them, are not copied here, so the copy keeps what its constructor set. Unity
            // serializes and copies such fields.
            return (field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute))
                && (element.IsValueType || element == typeof(string) || typeof(Object).IsAssignableFrom(element) || element == typeof(Events.UnityEvent));
        }

        /// <summary>
        /// A reference inside the copied tree points at its copy; one outside it stays.
        /// </summary>
        internal static Object Mapped(Object obj, Dictionary<Object, Object> map) => map.TryGetValue(obj, out var copy) ? copy : obj;

        static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
                return Mapped(obj, map);
            if (value is Events.UnityEvent unityEvent)
                return unityEvent.Copy(map);
            if (value is Array array)
            {
                var newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    newArray.SetValue(Copy(array.GetValue(i), type.GetElementType(), map), i);
                return newArray;
            }
            if (value is IList list)
            {
                var newList = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                    newList.Add(Copy(item, type.GetGenericArguments()[0], map));
                return newList;
            }
            return value;
        }

        /// <summary>
        /// Destruction happens at once here and no OnDestroy is sent. Unity calls OnDestroy and
        /// holds the actual destruction until after the current frame's update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.Attach(null, false);
                gameObject.MarkDestroyed();
            }
            else if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else if (obj is not null)
                obj.destroyed = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// A new root of the scene. Pass typeof(RectTransform) for a UI object.
        /// </summary>
        public GameObject(string name, params Type[] components)
            : this(name, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform())
        {
            transform.Attach(null);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            Add(transform);
        }

        internal Component Add(Component component)
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (activeInHierarchy)
                Awaken();
        }

        /// <summary>
        /// Sends Awake to every behaviour in the active part of this tree that has not had it yet.
        /// </summary>
        internal void Awaken()
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
                if (!behaviour.awoken && activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Engine.Send(behaviour, "Awake");
                }
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf)
                    child.gameObject.Awaken();
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (var component in components)
                component.destroyed = true;
            foreach (var child in transform.children)
                child.gameObject.MarkDestroyed();
        }

        public Component AddComponent(Type type)
        {
            var component = Add((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy)
                Awaken();
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Looks at this object, then depth first at its children, inactive ones included.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's GetComponentInChildren with no argument skips inactive objects. This one
            // does not.
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public override string name { get => owner.name; set => owner.name = value; }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Moves this under the new parent, last among its children; the world position stays.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            // Only the world position is kept. Unity's SetParent also keeps world rotation and
            // scale by changing the local ones, while here localRotation and localScale stay as
            // they were.
            var world = position;
            Attach(newParent);
            position = world;
        }

        internal void Attach(Transform newParent, bool keep = true)
        {
            (parentTransform == null ? Engine.roots : parentTransform.children).Remove(this);
            parentTransform = newParent;
            if (keep)
                (newParent == null ? Engine.roots : newParent.children).Add(this);
        }

        public int GetSiblingIndex() => (parent == null ? Engine.roots : parent.children).IndexOf(this);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the routine to its first yield now; the engine resumes it each frame after that.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Step())
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;

        internal bool Step()
        {
            if (!routine.MoveNext())
                return false;
            // Any yield but WaitForSeconds waits one frame here, a yielded Coroutine or
            // IEnumerator included, while Unity waits for those to finish. For example,
            // WaitForSeconds(0.1) yielded at time 0.2 sets wakeAt to 0.299.
            wakeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime) - 0.001f;
            return true;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    /// <summary>
    /// One frame is 0.02 s, the same as the fixed step.
    /// </summary>
    public static class Time
    {
        internal static int frames;

        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => frames * 0.02f;
    }

    public static class Input
    {
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis never set gives 0 here. Unity throws ArgumentException for an axis not defined
        /// in the Input Manager, and it smooths key-driven axes, which this returns unchanged.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;

        /// <summary>
        /// Host side: what a stick or the keys would give for the axis from now on.
        /// </summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Random
    {
        /// <summary>
        /// The generator is seeded with 0, so each run gives the same numbers until InitState is
        /// called. Unity's generator starts from a different seed on each launch.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => minInclusive < maxExclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;

        /// <summary>
        /// Moves by the motion; nothing here is solid, so nothing stops it.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// Nothing is drawn: a render texture records what was last drawn into it, from what, through
    /// which material.
    /// </summary>
    public class RenderTexture : Texture
    {
        public string drawn;
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            // An unknown name makes a new shader here, and the same name gives back the same
            // Shader each time. Unity's Shader.Find returns null when no shader has that name.
            if (!shaders.ContainsKey(name))
                shaders[name] = new Shader { name = name };
            return shaders[name];
        }
    }

    public class Material : Object
    {
        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) => dest.drawn = source.name + " through " + mat.name;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Host side: what each image effect drew in the last frame, in order.
        /// </summary>
        public List<string> drawn { get; } = new List<string>();

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");

        /// <summary>
        /// Hands the frame through OnRenderImage of each behaviour on the camera's object, in order.
        /// </summary>
        internal void Render()
        {
            drawn.Clear();
            var source = new RenderTexture { name = name };
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                var dest = new RenderTexture { name = "pass " + (drawn.Count + 1) };
                if (Engine.Send(behaviour, "OnRenderImage", source, dest))
                {
                    drawn.Add(dest.drawn);
                    source = dest;
                }
            }
        }
    }
}
