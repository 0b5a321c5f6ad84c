// Stand-in for the Unity engine: objects, components, scripts and transforms, written from how the
// game's scripts use them. Plain: only what src/ calls, run by Host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		internal Object Clone() => (Object)MemberwiseClone();

		// Takes effect at the end of the frame in which t seconds of game time have passed.
		public static void Destroy(Object obj, float t = 0) => Host.destroys.Add((obj, Host.time + t));

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Host.Copy((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Refresh(copy, true);
			return copy;
		}

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Host.Refresh(this, true);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			Host.Refresh(this, false);
			return c;
		}

		// Active objects only.
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// awake: Awake has run; live: OnEnable has run and the object is still active; started: Start has run.
		internal bool awake, live, started;

		// Runs the named IEnumerator method at once up to its first yield.
		public void StartCoroutine(string methodName, object value = null)
		{
			var method = GetType().GetMethod(methodName, Host.flags);
			var args = method.GetParameters().Length == 0 ? null : new[] { value };
			Host.Step(new Host.Routine { owner = this, name = methodName, body = (System.Collections.IEnumerator)Host.Call(method, this, args) });
		}

		public void StopCoroutine(string methodName) => Host.Stop(r => ReferenceEquals(r.owner, this) && r.name == methodName);
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => _parent is null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent is null ? value : _parent.rotation.Inverse() * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent is null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent is null ? value : _parent.rotation.Inverse() * value;
		}

		public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }

		// Setting it keeps the world position and rotation.
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
				Host.Refresh(gameObject, true);
			}
		}

		internal void SetParent(Transform value)
		{
			_parent?.children.Remove(this);
			_parent = value;
			value?.children.Add(this);
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		// A direct child, active or not.
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
	}
}
