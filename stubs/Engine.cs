// Stand-in for the Unity engine: cameras, physics' ray casts, input, screen, time, settings and assets,
// all set or served plainly; the host program sets the input, the screen, the platform and the time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	// an orthographic camera looking along +z, its position at the middle of the screen, one world unit a pixel
	public class Camera : Component
	{
		static IEnumerable<Camera> enabled => GameObject.all.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).Where(c => c != null);
		public static Camera main => enabled.FirstOrDefault(c => c.tag == "MainCamera");
		public static Camera[] allCameras => enabled.ToArray();
		static Vector3 middle => new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		public Vector3 WorldToScreenPoint(Vector3 position) => position - transform.position + middle;
		public Vector3 ScreenToWorldPoint(Vector3 position) => position + transform.position - middle;
		public Ray ScreenPointToRay(Vector3 position) => new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
	}

	public static class Physics
	{
		// the nearest active collider whose box, its transform's position and scale, lies under the ray (rays run along +z)
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit
			{
				collider = GameObject.all.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>())
					.Where(c => c != null && Under(ray.origin, c.transform)).OrderBy(c => c.transform.position.z).FirstOrDefault()
			};
			return hit.collider != null;
		}

		static bool Under(Vector3 origin, Transform box) =>
			Math.Abs(box.position.x - origin.x) <= box.localScale.x / 2 && Math.Abs(box.position.y - origin.y) <= box.localScale.y / 2
			&& box.position.z + box.localScale.z / 2 >= origin.z;
	}

	public static class Input
	{
		// set by the host each frame: the touches, and on a desktop the mouse, whose left button's state is given as a touch's phase (null while up)
		public static Touch[] touches = new Touch[0];
		public static Vector3 mouse, acceleration;
		public static TouchPhase? mouseButton;

		// as on a phone, the first touch counts as the mouse too
		static TouchPhase? button => touches.Length > 0 ? touches[0].phase : mouseButton;
		public static Vector3 mousePosition => touches.Length > 0 ? touches[0].position : mouse;
		/// <summary>
		/// The button number is ignored, unlike Unity, which tells the buttons apart.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => Input.button == TouchPhase.Began;
		public static bool GetMouseButton(int button) => Input.button != null && Input.button != TouchPhase.Ended;
		public static bool GetMouseButtonUp(int button) => Input.button == TouchPhase.Ended;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public static class Time
	{
		/// <summary>
		/// deltaTime stays fixed here, unlike Unity, where it changes each frame.
		/// </summary>
		public static float deltaTime = 0.02f, timeSinceLevelLoad;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
	}

	// kept in memory only
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static string GetString(string key) => prefs.TryGetValue(key, out var value) && value is string text ? text : "";
		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var value) && value is int number ? number : defaultValue;
		public static void SetString(string key, string value) => prefs[key] = value;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void DeleteAll() => prefs.Clear();
	}

	public static class Resources
	{
		// the asset of that name under Resources/ in the build's data folder, or null where there is none
		public static Object Load(string path, Type type)
		{
			var folder = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
			var name = Path.GetFileName(path);
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, name + ".*").Length == 0)
				return null;
			// Only the name is set and the file's content is never read, unlike Unity.
			var asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
	}
}
