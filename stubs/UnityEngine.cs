// Stand-in for the Unity engine: only the members the five scripts call, plus the host's part
// (making GameObjects, adding components, SendMessage, setting time, screen size and a click).
// No rendering, physics or scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	public class Object { public string name; }
	public class Texture : Object { }
	public class Material : Object { }
	public class GUIStyle { public int fontSize; }

	public class GameObject : Object
	{
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";

		public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }

		/// <summary>
		/// Unlike Unity, adding a component here runs no Awake or OnEnable and checks no
		/// RequireComponent, so the host sends OnEnable and Start itself.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		// Calls the named method, public or private, on every component that has it.
		public void SendMessage(string methodName)
		{
			foreach (Component c in components)
				c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(c, null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// This object's components first, then its children's, depth first.
		public Component[] GetComponentsInChildren(Type type)
		{
			return gameObject.components.Where(type.IsInstanceOfType)
				.Concat(transform.children.SelectMany(child => child.GetComponentsInChildren(type))).ToArray();
		}
	}

	public class MonoBehaviour : Component { }
	public class Collider : Component { }
	public class Renderer : Component { public Material material; }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public readonly List<Transform> children = new List<Transform>();

		/// <summary>
		/// Unlike Unity, this only appends to the new parent's list: no old parent drops the child,
		/// and the child holds no link back to its parent.
		/// </summary>
		public void SetParent(Transform parent) { parent.children.Add(this); }

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			N.Vector3 local = N.Vector3.Transform(new N.Vector3(point.x - position.x, point.y - position.y, point.z - position.z), N.Quaternion.Inverse(rotation.q));
			return new Vector3(local.X, local.Y, local.Z);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MoveRotation(Quaternion rot) { rotation = rot; }
	}

	public class WheelCollider : Collider { public float steerAngle, motorTorque, brakeTorque, radius, rpm; }

	public class AudioSource : Component
	{
		public float pitch = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	public record struct Vector2(float x, float y);
	public record struct Rect(float x, float y, float width, float height)
	{
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public record struct Vector3(float x, float y, float z)
	{
		public float magnitude { get { return MathF.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

		// Degrees about z, then x, then y, as Unity turns.
		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad) };
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 1f / Deg2Rad;
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Round(float f) { return MathF.Round(f); }
	}

	// Set by the host each frame.
	public static class Time { public static float deltaTime, timeSinceLevelLoad; }
	public static class Screen { public static int width, height; }

	public static class GUI
	{
		// A pending click, set by the host; the first button under it uses it up.
		public static Vector2? click;
		public static readonly List<(Texture texture, Rect rect)> drawn = new List<(Texture, Rect)>();

		public static void DrawTexture(Rect position, Texture image) { drawn.Add((image, position)); }

		/// <summary>
		/// Unlike Unity, a button is hit by the click alone and draws nothing; its text and style
		/// are ignored.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>
		/// Unlike Unity, no scene is loaded: the name is recorded and the level clock reset, and
		/// those are what the host and the tests read back.
		/// </summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Time.timeSinceLevelLoad = 0;
			Debug.Log("Loaded level " + name);
		}
	}

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
