// Stand-in for the Unity engine, which can't be had here: only the members that the mod, the
// example and the tests call. Nothing is rendered; Engine.RunFrame plays the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal static readonly List<Object> live = new List<Object>();
		public string name;
		public Object()
		{
			live.Add(this);
		}
		/// <summary>
		/// Only a null reference is false here; in Unity an object that has been destroyed also
		/// tests false.
		/// </summary>
		public static implicit operator bool(Object exists) => !ReferenceEquals(exists, null);
	}
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();
		/// <summary>
		/// This object first, then its children depth first.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
	}
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}
	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();
	}
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		/// <summary>
		/// A plain stored field, independent of the parent; in Unity, position is the world
		/// position, computed through the parent chain, so moving a parent moves it.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public Transform root => parent == null ? this : parent.root;
	}
	public struct Vector2
	{
		public float x;
		public float y;
		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public override string ToString() => $"({x:0.###}, {y:0.###})";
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
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
	}
	public class Material : Object
	{
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 value) ? value : Vector2.zero;
	}
	public class Renderer : Component
	{
		private Material instance;
		public Material material => instance ??= new Material();
	}
	public struct Keyframe
	{
		public float time;
		public float value;
		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}
	/// <summary>
	/// Linear between its keys, and flat before the first and after the last.
	/// </summary>
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}
		public float Evaluate(float time)
		{
			// Unity's curves blend between keys along each key's tangents, so between keys its
			// values generally differ from this linear blend.
			if (time <= keys[0].time)
			{
				return keys[0].value;
			}
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}
	public static class Random
	{
		private static readonly System.Random generator = new System.Random();
		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
	}
	public static class Resources
	{
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.live.OfType<T>().ToArray();
	}
	/// <summary>
	/// The engine's part in running components, which the real engine does by itself.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Drops every live object and resets the clock.
		/// </summary>
		public static void NewScene()
		{
			Object.live.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
		}
		/// <summary>
		/// Advances Time, calls Start once on each enabled MonoBehaviour that has not started, then
		/// Update on each.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			// Unity also calls Awake and OnEnable, which this loop never calls.
			List<MonoBehaviour> running = Object.live.OfType<MonoBehaviour>().Where(behaviour => behaviour.enabled).ToList();
			foreach (MonoBehaviour behaviour in running.Where(behaviour => !behaviour.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			running.ForEach(behaviour => Call(behaviour, "Update"));
		}
		private static void Call(MonoBehaviour behaviour, string method) =>
			behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		private Action listeners;
		public void AddListener(Action call) => listeners += call;
		public void Invoke() => listeners?.Invoke();
	}
}
