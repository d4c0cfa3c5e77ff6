// Stand-in for the Unity engine: objects, components and behaviours, with only the members the game's scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;

        internal bool m_bDestroyed;

        // A destroyed or missing object is false.
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.m_bDestroyed;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a GameObject can be destroyed here; Unity also destroys a lone component or
            // asset.
            Engine.Destroy((GameObject)obj, t);
        }

        /// <summary>
        /// Takes only a GameObject; Unity also accepts a component and keeps its whole object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).m_bKept = true;
        }

        // Copies a game object with its components' public and [SerializeField] fields, as Unity does.
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.m_bActive = false;
            foreach (Component part in source.m_Components)
            {
                Component copied = part is Transform ? copy.transform : copy.AddComponent(part.GetType());
                for (Type type = part.GetType(); type != typeof(Object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                            field.SetValue(copied, field.GetValue(part));
                    }
                }
            }
            copy.SetActive(source.m_bActive);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";

        internal readonly List<Component> m_Components = new List<Component>();

        internal bool m_bActive = true;

        internal bool m_bKept;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)m_Components[0]; }
        }

        public bool activeSelf
        {
            get { return m_bActive; }
        }

        public void SetActive(bool value)
        {
            m_bActive = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // A RectTransform takes the place of the Transform.
            if (component is Transform && m_Components.Count > 0)
                m_Components[0] = component;
            else
                m_Components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_Components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(go => go.m_bActive && go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null here, unlike Unity, which throws.
            return Engine.objects.Find(go => go.m_bActive && go.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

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
        internal bool m_bAwake;

        internal bool m_bStarted;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Vector3 eulerAngles;

        public Transform parent;

        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition
        {
            get { return position - parent.position; }
            set { position = parent.position + (Vector3)value; }
        }
    }
}
