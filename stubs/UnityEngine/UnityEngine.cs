// a plain stand-in of the Unity engine, not the engine: only the members the scripts in src/ call,
// and the few the example needs to build a scene and drive frames
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// axis of length 1; a positive angle about up turns (0, 0, 1) toward (1, 0, 0)
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360, s = Math.Sin(half);
			return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
		}

		// turns from toward to by at most maxDegreesDelta, the shorter way round
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			double dot = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
			if (dot < 0)
			{
				to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
				dot = -dot;
			}
			double half = Math.Acos(Math.Min(dot, 1)), degrees = half * 360 / Math.PI;
			if (degrees <= maxDegreesDelta)
				return to;
			double t = maxDegreesDelta / degrees, a = Math.Sin((1 - t) * half) / Math.Sin(half), b = Math.Sin(t * half) / Math.Sin(half);
			return new Quaternion((float)(a * from.x + b * to.x), (float)(a * from.y + b * to.y), (float)(a * from.z + b * to.z), (float)(a * from.w + b * to.w));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			// v + w t + q × t, with t = 2 q × v
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		readonly List<Component> components = new List<Component>();

		// a new object joins the loaded scene
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			SceneManager.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

		public static GameObject Find(string name) => SceneManager.objects.Find(o => o.activeSelf && o.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.objects.FindAll(o => o.activeSelf && o.tag == tag).ToArray();

		// calls the method of that name, private ones too, on each script of this object
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var script in components.FindAll(c => c is MonoBehaviour))
			{
				var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
		readonly List<Transform> children = new List<Transform>();

		// world and local rotation are one here: the scripts turn only objects without a parent
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public void SetParent(Transform parent) => parent.children.Add(this);
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.Find(c => c.gameObject.name == name);
	}

	public class MonoBehaviour : Component { }

	public class Collider : Component { }

	public class Light : Component
	{
		public float range, intensity;
	}

	public class AudioSource : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class Animator : Component
	{
		// kept so the example can show them
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name) => triggers.Add(name);
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Input
	{
		// set by the example: the axis values held, and the buttons pressed this frame
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// max is left out
		public static int Range(int min, int max) => random.Next(min, max);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// the loaded scene's objects, and the scene asked for, which the example loads at the end of the frame
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string sceneToLoad;

		public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
	}
}
