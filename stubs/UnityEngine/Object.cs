// Stand-in for the Unity engine (not Unity's code): objects, components and the one scene they belong to.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags
    {
        None,
        DontSave
    }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        private bool m_Destroyed;

        public static void Destroy(Object obj)
        {
            // Destroy only marks the object: it stays in the scene and its scripts keep running,
            // while Unity removes a destroyed object after the current frame's update.
            if (obj is not null)
            {
                obj.m_Destroyed = true;
            }
        }

        // As in Unity, a destroyed object counts as null.
        public static implicit operator bool(Object obj) => obj is not null && !obj.m_Destroyed;

        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool m_Active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf => m_Active;

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs on adding a script here, unlike Unity, which calls them at
            // once on an active object; Engine.Load calls them later.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // SetActive only sets the flag here; Unity also calls OnEnable or OnDisable on the
            // object's enabled scripts.
            m_Active = value;
        }

        public static GameObject Find(string name) => Engine.scene.Find(o => o.activeSelf && o.name == name);

        // Calls the named method, public or private, on each script of this object, the value converted to its parameter.
        public object SendMessage(string methodName, object value = null)
        {
            object result = null;
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                var method = script.GetType().GetMethod(methodName, Engine.Methods);
                if (method == null)
                {
                    continue;
                }
                var parameters = method.GetParameters();
                result = Engine.Invoke(script, method, parameters.Length == 0 ? null : new[] { value == null ? null : Convert.ChangeType(value, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
            }
            return result;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (Engine.loaded && gameObject.activeSelf)
                {
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);

        public Vector3 forward => rotation * Vector3.forward;

        // Moves along the object's own axes.
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        // Turns about the object's own axis.
        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
