// Stand-in for the game engine's runtime services (UnityEngine): time, input fed by the host, the
// device (an Android phone), level loading, resources, textures, immediate-mode GUI and logging.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public static class Time
	{
		/// <summary>
		/// Time advances a fixed 0.02 seconds for each engine frame, so time, deltaTime and
		/// timeSinceLevelLoad never follow the wall clock, unlike Unity, which measures real frame
		/// time.
		/// </summary>
		public static float time { get { return Engine.frame * 0.02f; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeSinceLevelLoad { get { return (Engine.frame - Engine.levelFrame) * 0.02f; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		public static Touch[] touches { get { return Engine.touches.ToArray(); } }
		public static int touchCount { get { return Engine.touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.touches[index]; }
		public static bool GetKeyDown(string name) { return Engine.keys.Contains(name); }
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720, whereas Unity reports the actual display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		static string dataPath;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		/// <summary>Settable here; by default save/ under the working directory.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null) persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
				return dataPath;
			}
			set
			{
				dataPath = value;
				Directory.CreateDirectory(value);
			}
		}

		public static string loadedLevelName { get { return Engine.levelName; } }

		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return "Android OS 6.0.1 / API-23 (MMB29M/stand-in)"; } }
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }

		/// <summary>
		/// This ignores rect and pivot and keeps only the texture, unlike Unity, whose sprite uses
		/// the given rectangle and pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture };
		}
	}

	public class Font : Object { }

	public static class Resources
	{
		/// <summary>A registered prefab, or a TextAsset from name.xml or name.txt, or a placeholder Sprite
		/// for name.png, under Resources beside the assemblies; null when missing.</summary>
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (Engine.resourcePrefabs.TryGetValue(path, out prefab) && type.IsAssignableFrom(typeof(GameObject))) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string extension in new[] { ".xml", ".txt" })
					if (File.Exists(file + extension))
						return new TextAsset { objectName = path, bytes = File.ReadAllBytes(file + extension) };
			if (type.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
			{
				Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
				sprite.objectName = path;
				return sprite;
			}
			return null;
		}
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>
		/// This only records the text in the engine's screen list and ignores position and style,
		/// whereas Unity draws the label.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Engine.screen.Add(text); }

		/// <summary>True once when the host pressed this label.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.screen.Add("[" + text + "]");
			if (Engine.pressed != text) return false;
			Engine.pressed = null;
			return true;
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

		public static void DrawTexture(Rect position, Texture image) { Engine.screen.Add("<" + (image ? image.name ?? "texture" : "texture") + ">"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }

		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return Environment.StackTrace; }
	}
}
