// A plain stand-in for the Unity engine: saved preferences, the application and scene loading,
// audio, lights, cameras and assets, with Unity's names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Saved values, kept in a plain text file: the environment variable PLAYERPREFS_FILE names it,
	/// else playerprefs.txt in the working folder. Each line is type, key and value, tab-separated.
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unlike Unity, which keeps preferences in the platform's own store and writes changes on
		/// PlayerPrefs.Save or at quit, this stub keeps them in a text file and rewrites the whole
		/// file on every Set and on DeleteAll.
		/// </summary>
		static Dictionary<string, object> values;

		public static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length == 3) values[p[1]] = p[0] == "i" ? (object)int.Parse(p[2]) : p[2];
				}
			return values;
		}

		static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in values)
				lines.Add((kv.Value is int ? "i" : "s") + "\t" + kv.Key + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key, int defaultValue = 0) { return Values().TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values().TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values()[key] = value; Save(); }
		/// <summary>
		/// Tabs and newlines become spaces here so each line of the file keeps its three fields;
		/// Unity stores the string as given.
		/// </summary>
		public static void SetString(string key, string value) { Values()[key] = value.Replace('\t', ' ').Replace('\n', ' '); Save(); }
		public static void DeleteAll() { values = new Dictionary<string, object>(); Save(); }
		/// <summary>Reads the file again, as a new start of the game would.</summary>
		public static void Reload() { values = null; }
	}

	public class AsyncOperation : YieldInstruction { }

	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
		public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
		public static void Quit() { Engine.quit = true; Engine.Say("quit"); }
		/// <summary>Prints the address; opens nothing.</summary>
		public static void OpenURL(string url) { Engine.Say("open " + url); }
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		/// <summary>A named blank placeholder for a sound.</summary>
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		double until = -1;

		public bool isPlaying { get { return until >= 0 && (loop || Time.now < until); } }

		public void Play()
		{
			if (clip == null) return;
			until = Time.now + clip.length;
			Engine.Say("sound " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { until = -1; }

		public void PlayOneShot(AudioClip sound)
		{
			// Only the clip's name is printed: no sound plays and isPlaying is left as it was,
			// unlike Unity's PlayOneShot.
			if (sound != null) Engine.Say("sound " + sound.name);
		}
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Sprite : Object
	{
		public static Sprite Create(string name) { return new Sprite { name = name }; }
	}

	public class CanvasGroup : Behaviour
	{
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public int cullingMask = -1;

		/// <summary>The first live camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		float Focal() { return Screen.height * 0.5f / (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

		/// <summary>A screen point (pixels, z the distance ahead) to the world.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float f = Focal();
			var local = new Vector3((p.x - Screen.width * 0.5f) * p.z / f, (p.y - Screen.height * 0.5f) * p.z / f, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(local.z) < 1e-5f ? 1e-5f : local.z;
			float f = Focal();
			return new Vector3(Screen.width * 0.5f + local.x * f / z, Screen.height * 0.5f + local.y * f / z, local.z);
		}
	}

	public static class RectTransformUtility
	{
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return cam.WorldToScreenPoint(worldPoint); }
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class ParticleEmitter : Component
	{
		public int emitted;
		/// <summary>
		/// Only counts calls; no particle is made, unlike Unity's legacy emitter.
		/// </summary>
		public void Emit() { emitted++; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The scene loads at the end of this frame; a name with no scene is reported then.</summary>
		public static AsyncOperation LoadSceneAsync(string name) { Engine.RequestLoad(name); return new AsyncOperation(); }
		public static AsyncOperation LoadSceneAsync(int index) { Engine.RequestLoad(index); return new AsyncOperation(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Filled }
		public Type type;
		public Sprite sprite;
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
}
