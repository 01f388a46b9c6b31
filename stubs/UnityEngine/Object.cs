// A plain stand-in for the Unity engine: its objects, the scene, and the player loop that calls the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		static readonly List<Object> doomed = new List<Object>();

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		/// <summary>Leaves the scene at the end of the frame, as in Unity.</summary>
		public static void Destroy(Object o) { doomed.Add(o); }

		internal static void DestroyDoomed()
		{
			foreach (Object o in doomed.ToArray()) o.Kill();
			doomed.Clear();
		}

		internal virtual void Kill() { destroyed = true; }

		public static T Instantiate<T>(T original) where T : Object
		{
			Component c = original as Component;
			GameObject go = c ? c.gameObject : original as GameObject;
			GameObject copy = Copy(go, null);
			copy.name += "(Clone)";
			GameObject.Wake(copy);
			return c ? (T)(Object)copy.components[go.components.IndexOf(c)] : (T)(Object)copy;
		}

		static GameObject Copy(GameObject go, Transform parent)
		{
			GameObject copy = new GameObject(go.name) { activeSelf = go.activeSelf };
			Transform t = copy.transform;
			t.parent = parent;
			t.localPosition = go.transform.localPosition;
			t.localScale = go.transform.localScale;
			t.rotation = go.transform.rotation;
			foreach (Component c in go.components.Skip(1)) copy.components.Add(c.Clone(copy));
			foreach (Transform child in go.transform.children) Copy(child.gameObject, t);
			return copy;
		}

		/// <summary>The components of type T on the live, active objects.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string name;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			scene.Add(this);
			transform = new Transform { gameObject = this };
			components.Add(transform);
		}

		public bool active { get { return activeSelf; } set { SetActive(value); } }

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only Awake is raised here; Unity also calls OnEnable and OnDisable when the active state
		/// changes.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
			Wake(this);
		}

		/// <summary>Calls Awake on the scripts not yet woken, here and below, once they are active.</summary>
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (!mb.awake) {
					mb.awake = true;
					mb.Call("Awake", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(rc.type.IsInstanceOfType)) AddComponent(rc.type);
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Wake(this);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			// This stub includes inactive children and their components, while Unity leaves them
			// out unless asked to include inactive ones.
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>Calls that method, public or not, on each script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Here a message with no receiver is dropped silently; with Unity's default options,
			// SendMessage logs an error.
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray()) mb.Call(methodName, value);
		}

		internal override void Kill()
		{
			base.Kill();
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			transform.parent = null;
			scene.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal virtual Component Clone(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			return c;
		}

		internal override void Kill()
		{
			base.Kill();
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentT;
		public Vector3 localPosition = Vector3.zero;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and scale, as in Unity.</summary>
		public Transform parent
		{
			get { return parentT; }
			set {
				Vector3 p = position, s = lossyScale;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p;
				localScale = Divide(s, value == null ? Vector3.one : value.lossyScale);
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		/// <summary>The world position, through the parents' positions and scales.</summary>
		public Vector3 position
		{
			// Parent rotation is ignored here, while Unity also rotates the local position by it.
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Divide(value - parent.position, parent.lossyScale); }
		}

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;
		List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

		internal override Component Clone(GameObject go)
		{
			MonoBehaviour mb = (MonoBehaviour)base.Clone(go);
			mb.awake = mb.started = false;
			mb.routines = new List<KeyValuePair<IEnumerator, float>>();
			return mb;
		}

		internal void Call(string methodName, object value)
		{
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}

		/// <summary>Runs the routine to its first yield; a WaitForSeconds resumes it once Time.time has moved on by that.</summary>
		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) {
				WaitForSeconds w = routine.Current as WaitForSeconds;
				// A routine that is started during an Update and yields null gets the current
				// Time.time. The coroutine pass of that same frame then resumes it, while Unity
				// resumes it on the next frame.
				routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (w == null ? 0.0f : w.seconds)));
			}
		}

		public void StopAllCoroutines() { routines.Clear(); }

		internal void RunCoroutines()
		{
			foreach (KeyValuePair<IEnumerator, float> r in routines.ToArray()) {
				if (r.Value <= Time.time && routines.Remove(r)) StartCoroutine(r.Key);
			}
		}

		internal bool Running { get { return !destroyed && enabled && gameObject.activeInHierarchy; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	/// <summary>The engine's player loop: one call plays one frame.</summary>
	public static class Player
	{
		/// <summary>
		/// Only Start, Update and coroutines run here; this stub never calls Unity's FixedUpdate,
		/// LateUpdate or OnDestroy.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] scripts = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour mb in scripts) {
				if (!mb.Running) continue;
				if (!mb.started) {
					mb.started = true;
					mb.Call("Start", null);
				}
				mb.Call("Update", null);
			}
			foreach (MonoBehaviour mb in scripts) {
				if (mb.Running) mb.RunCoroutines();
			}
			Object.DestroyDoomed();
		}
	}
}
