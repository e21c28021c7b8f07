// Stand-in for the game engine, not the engine: its object model, life cycle and frame loop, done
// plainly so that the game's scripts run under .NET one frame after another.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool Dead(Object o) { return (object)o == null || o.destroyed; }

		/// <summary>
		/// Here destruction takes effect at once and drops the object and its children from the
		/// loop; Unity defers it to the end of the frame.
		/// </summary>
		public static void Destroy(Object o) {
			var go = o as GameObject ?? ((Component)o).gameObject;
			if(o is GameObject || o is Transform) {
				foreach(var g in go.transform.Tree().ToList()) {
					g.destroyed = true;
					g.components.ForEach(c => c.destroyed = true);
					PlayerLoop.objects.Remove(g);
				}
				go.transform.SetParent(null);
			} else {
				o.destroyed = true;
				go.components.Remove((Component)o);
			}
		}

		/// <summary>Copies a GameObject with its components (field by field) and children.</summary>
		public static T Instantiate<T>(T original) where T : Object {
			// Only a GameObject can be copied here, its components shallowly; Unity also clones a
			// component passed alone, with its object.
			return (T)(Object)Clone((GameObject)(Object)original, null);
		}

		static GameObject Clone(GameObject original, Transform parent) {
			var copy = new GameObject(original.name + "(Clone)");
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach(var c in original.components.Where(c => !(c is Transform))) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				var b = clone as MonoBehaviour;
				if(b != null) b.awoken = b.started = false;
				copy.components.Add(clone);
			}
			foreach(Transform child in original.transform) Clone(child.gameObject, copy.transform);
			PlayerLoop.Awaken(copy);
			return copy;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		/// <summary>Components of that type on active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object {
			return PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			PlayerLoop.objects.Add(this);
		}

		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike Unity; activating only wakes behaviours
		/// not yet awake.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
			foreach(var g in transform.Tree().ToList()) PlayerLoop.Awaken(g);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type) {
			// The engine adds the components that a class requires along with it.
			foreach(RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if(!components.Any(c => r.type.IsInstanceOfType(c))) AddComponent(r.type);
			}
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			// Here Awake waits until PlayerLoop.Load; Unity calls it during AddComponent on an
			// active object.
			PlayerLoop.Awaken(this);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		/// <summary>This object's and its active children's components.</summary>
		public T[] GetComponentsInChildren<T>() {
			return transform.Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { PlayerLoop.routines.Remove(routine); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
	}

	public sealed class WaitForEndOfFrame {}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public sealed class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get; private set; }

		/// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if(parent != null) parent.children.Remove(this);
			parent = p;
			if(p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		/// <summary>
		/// Parent scale is left out of the world position here, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal IEnumerable<GameObject> Tree() {
			return new[] { gameObject }.Concat(children.SelectMany(c => c.Tree()));
		}
	}

	/// <summary>
	/// The engine's loop: Load wakes the scene once it is built, Frame runs one frame, Quit ends the
	/// program, Clear drops every object (for a new scene in the same process).
	/// </summary>
	public static class PlayerLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static bool loaded;
		static int frame;

		public static void Load() {
			loaded = true;
			foreach(var g in objects.ToList()) Awaken(g);
		}

		/// <summary>
		/// Only Start, Update and coroutines run here; Unity also calls FixedUpdate and LateUpdate.
		/// </summary>
		public static void Frame(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Physics.Step(deltaTime);
			var live = Behaviours().Where(Live).ToList();
			foreach(var b in live.Where(b => !b.started)) {
				if(!Live(b)) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach(var b in live) {
				if(Live(b) && b.started) Call(b, "Update");
			}
			// A coroutine resumes once a frame after Update, from the frame after it started, and
			// stops with its object.
			foreach(var c in routines.ToList()) {
				if(c.frame == frame || !routines.Contains(c)) continue;
				// Here a coroutine resumes next frame whatever it yields; Unity honours waits such
				// as WaitForSeconds.
				if(c.owner.destroyed || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext()) routines.Remove(c);
			}
		}

		public static void Quit() {
			foreach(var b in Behaviours().Where(b => b.awoken && !b.destroyed)) Call(b, "OnApplicationQuit");
		}

		public static void Clear() {
			foreach(var g in objects.ToList()) Object.Destroy(g);
			routines.Clear();
			loaded = false;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			var c = new Coroutine { owner = owner, routine = routine, frame = frame };
			if(routine.MoveNext()) routines.Add(c);
			return c;
		}

		/// <summary>Awake, once, for each behaviour of an active object once the scene is loaded.</summary>
		internal static void Awaken(GameObject g) {
			if(!loaded || !g.activeInHierarchy) return;
			foreach(var b in g.components.OfType<MonoBehaviour>().ToList()) {
				if(b.awoken) continue;
				b.awoken = true;
				Call(b, "Awake");
			}
		}

		static IEnumerable<MonoBehaviour> Behaviours() { return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()); }
		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Call(MonoBehaviour b, string method) {
			var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if(m != null) m.Invoke(b, null);
		}
	}
}
