// A plain stand-in for the Unity engine: it draws nothing, simulates no physics and plays no sound.
// Objects, components and the transform, with only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) == Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        // Takes effect at the end of the frame.
        public static void Destroy(Object o)
        {
            if (o)
            {
                Engine.doomed.Add(o);
            }
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copy = source.Copy(source.name + "(Clone)", position, rotation);
            return original is GameObject ? copy as T : copy.components.First(c => c.GetType() == original.GetType()) as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        // Joins the scene at once; a prefab is taken out of Engine.objects again.
        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag).ToArray();
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        internal GameObject Copy(string name, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(name) { tag = tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                var c = component.Copy();
                c.gameObject = copy;
                copy.components.Add(c);
            }
            foreach (var child in transform.children)
            {
                var c = child.gameObject.Copy(child.gameObject.name, position + (child.position - transform.position), child.rotation);
                c.transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>
        /// MemberwiseClone leaves every reference field pointing at the original's objects, whereas
        /// Unity's Instantiate points references within the copied hierarchy at the copies.
        /// </summary>
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));
        public bool IsInvoking(string methodName) => Engine.invokes.Any(v => v.behaviour == this && v.method == methodName);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(v => v.behaviour == this && v.method == methodName);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 eulerAngles => rotation.eulerAngles;

        // Euler angles add up exactly for turns about one axis, the only ones the game makes.
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            // relativeTo is ignored here; Unity turns about the object's own axes for Space.Self
            // and the world's axes for Space.World.
            var e = eulerAngles + eulers;
            rotation = Quaternion.Euler(e.x, e.y, e.z);
        }

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        /// <summary>
        /// Only adds to the parent's children: no parent is recorded, and the child's position does
        /// not follow the parent's as it does in Unity.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler(MathF.Atan2(-d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }
}
