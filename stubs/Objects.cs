// Stand-in for the Unity engine: the scene's objects and their components, doing their work plainly.
// It has no speaker and no renderer: a sound or an animation that starts writes a line to standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class GameObject
	{
		// the objects of the loaded scene; the host clears it to start a new, empty scene
		public static readonly List<GameObject> all = new List<GameObject>();
		public string name, tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		/// <summary>
		/// Unity calls Awake and OnEnable on a new MonoBehaviour at once; this stub calls nothing,
		/// and the host sends Start itself.
		/// </summary>
		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(o => o.activeSelf && o.tag == tag);

		// calls the method of that name, private ones too, on each component that has it
		public void SendMessage(string methodName, object value = null)
		{
			// A component without the method is skipped silently here; Unity by default logs an
			// error when no component receives the message.
			foreach (var component in components.ToList())
			{
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public Animation animation => GetComponent<Animation>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Renderer renderer => GetComponent<Renderer>();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation;
		public void Rotate(Vector3 eulerAngles) => localRotation.eulerAngles += eulerAngles;
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
	}

	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Collider : Component { }

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class Animation : Component
	{
		public void Play(string animation) => Console.WriteLine("animation: " + animation);
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public AudioRolloffMode rolloffMode;

		/// <summary>
		/// The delay is ignored and the sound starts at once; Unity starts it after that many
		/// seconds.
		/// </summary>
		public void PlayDelayed(float delay)
		{
			isPlaying = clip != null;
			if (isPlaying)
				Console.WriteLine("sound: " + clip.name);
		}

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("sound stopped: " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	public class AudioClip : Object { }
	public class Texture2D : Object { }

	public class Sprite : Object
	{
		public Rect rect;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}

	public struct WheelHit { }
}
