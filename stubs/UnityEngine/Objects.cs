// Stand-in for the Unity engine's object model: GameObject, Component, Behaviour, MonoBehaviour and
// Transform, with the lifecycle calls, coroutines and Invoke that the engine makes. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>The first component of that type on an active object, as Unity finds it.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (var obj in Engine.objects.ToList())
            {
                if (!obj.activeInHierarchy)
                {
                    continue;
                }
                foreach (var component in obj.components)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        return component;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike Unity, which applies DontDestroyOnLoad only to root objects and warns otherwise,
        /// this stub flags any object, child or not.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var obj = target as GameObject ?? (target as Component)?.gameObject;
            obj.dontDestroy = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        private bool active = true;

        public Transform transform { get; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var type in types.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            var wasActive = Subtree().Where(o => o.activeInHierarchy).ToList();
            active = value;
            foreach (var obj in Subtree())
            {
                if (obj.activeInHierarchy && !wasActive.Contains(obj))
                {
                    Engine.Wake(obj);
                }
                else if (!obj.activeInHierarchy && wasActive.Contains(obj))
                {
                    Engine.Call(obj, "OnDisable");
                }
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform child in transform)
            {
                foreach (var obj in child.gameObject.Subtree())
                {
                    yield return obj;
                }
            }
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (!Engine.building && activeInHierarchy)
            {
                Engine.Wake(this);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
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
        /// <summary>
        /// Setting enabled here only stores the flag, while Unity also calls OnEnable or OnDisable
        /// when the value changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (Engine.OffMainThread)
            {
                throw new InvalidOperationException("StartCoroutine can only be called from the main thread.");
            }
            var coroutine = new Coroutine(this, routine);
            Engine.routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }

        /// <summary>Stops only the coroutine that runs this very enumerator.</summary>
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var coroutine in Engine.routines.Where(c => c.owner == this && c.root == routine))
            {
                coroutine.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, frame = Engine.FrameAfter(time) });
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        /// <summary>Keeps the world position, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            // Only the world position is kept, while Unity's SetParent also keeps the world
            // rotation and scale. Here those follow the new parent.
            var worldPosition = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string childName)
        {
            // Matches only a direct child by its exact name. Unity's Find also accepts a
            // slash-separated path down the hierarchy, which this stub does not.
            return children.FirstOrDefault(c => c.gameObject.name == childName);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Vector3.Scale(parent.lossyScale.Inverse(), Quaternion.Inverse(parent.rotation) * (value - parent.position));
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        private Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.World)
            {
                rotation = Quaternion.Euler(eulers) * rotation;
            }
            else
            {
                localRotation = localRotation * Quaternion.Euler(eulers);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }
    }

    public class RectTransform : Transform
    {
    }

    public enum Space
    {
        World,
        Self
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
