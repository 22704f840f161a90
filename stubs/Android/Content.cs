// Stand-in for the Android.Runtime, Android.OS, Android.Content, Android.Preferences and
// Android.Net types of Mono.Android that the app calls: contexts, intents, the app's resources,
// shared preferences kept in a file and the device's network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Android.App;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Runtime
{
	/// <summary>
	/// Names the app's Resource class, as Resource.designer.cs declares it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly)]
	public class ResourceDesignerAttribute : Attribute
	{
		public ResourceDesignerAttribute(string fullName)
		{
			FullName = fullName;
		}

		public string FullName { get; }
		public bool IsApplication { get; set; }
	}
}

namespace Android.OS
{
	public class Bundle : Java.Lang.Object
	{
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 128,
		ScreenSize = 1024
	}
}

namespace Android.Content.Res
{
	/// <summary>
	/// The app's resources, looked up by the ids and names of its Resource class.
	/// </summary>
	public class Resources : Java.Lang.Object
	{
		static Type resource;

		static Type Resource
		{
			get
			{
				if (resource == null)
				{
					foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
					{
						var designer = assembly.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
						if (designer != null && designer.IsApplication)
						{
							resource = assembly.GetType(designer.FullName);
						}
					}
				}
				return resource;
			}
		}

		internal static string PackageName
		{
			// In this stub the package name is the namespace of the app's Resource class, not the
			// manifest's package as on Android.
			get { return Resource.Namespace; }
		}

		static IEnumerable<FieldInfo> Fields(string type)
		{
			var kind = Resource.GetNestedType(char.ToUpper(type[0]) + type.Substring(1));
			return kind == null ? Enumerable.Empty<FieldInfo>() : kind.GetFields();
		}

		/// <summary>
		/// The defPackage argument is ignored in this stub; Android uses it for names that carry no
		/// package.
		/// </summary>
		public int GetIdentifier(string name, string defType, string defPackage)
		{
			var field = Fields(defType).FirstOrDefault(f => f.Name == name);
			return field == null ? 0 : (int)field.GetValue(null);
		}

		internal static string GetName(string type, int id)
		{
			var field = Fields(type).FirstOrDefault(f => (int)f.GetValue(null) == id);
			if (field == null)
			{
				// An unknown id throws KeyNotFoundException here, where Android throws
				// Resources.NotFoundException.
				throw new KeyNotFoundException("Resource ID #0x" + id.ToString("x"));
			}
			return field.Name;
		}

		public Drawable GetDrawable(int id)
		{
			return new Drawable(GetName("drawable", id));
		}
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		public const string AlarmService = "alarm";
		public const string LayoutInflaterService = "layout_inflater";
		public const string ConnectivityService = "connectivity";

		static readonly AlarmManager alarmManager = new AlarmManager();

		public Context ApplicationContext
		{
			get { return Application.Context; }
		}

		public Resources Resources { get; } = new Resources();

		public string PackageName
		{
			get { return Resources.PackageName; }
		}

		public Java.Lang.Object GetSystemService(string name)
		{
			switch (name)
			{
				case AlarmService:
					return alarmManager;
				case LayoutInflaterService:
					return new LayoutInflater(this);
				case ConnectivityService:
					return new Android.Net.ConnectivityManager();
				default:
					return null;
			}
		}

		public void StartActivity(Type type)
		{
			StartActivity(new Intent(this, type));
		}

		public void StartActivity(Intent intent)
		{
			// Here the activity is created, and resumed unless it finishes, before this returns;
			// Android starts it later on the main thread.
			Activity.Launch(intent);
		}
	}

	public class Intent : Java.Lang.Object
	{
		readonly Dictionary<string, object> extras = new Dictionary<string, object>();

		public Intent(Context packageContext, Type type)
		{
			Component = type;
		}

		/// <summary>
		/// The class that the intent starts or delivers to.
		/// </summary>
		public Type Component { get; }

		public Intent PutExtra(string name, string value)
		{
			extras[name] = value;
			return this;
		}

		public Intent PutExtra(string name, int value)
		{
			extras[name] = value;
			return this;
		}

		public string GetStringExtra(string name)
		{
			object value;
			return extras.TryGetValue(name, out value) ? value as string : null;
		}

		public int GetIntExtra(string name, int defaultValue)
		{
			object value;
			return extras.TryGetValue(name, out value) && value is int ? (int)value : defaultValue;
		}
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive(Context context, Intent intent);
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BroadcastReceiverAttribute : Attribute
	{
	}

	public class ClipData : Java.Lang.Object
	{
		readonly List<Item> items = new List<Item>();

		public static ClipData NewPlainText(string label, string text)
		{
			var data = new ClipData();
			data.items.Add(new Item { Text = text });
			return data;
		}

		public Item GetItemAt(int index)
		{
			return items[index];
		}

		public class Item : Java.Lang.Object
		{
			public string Text { get; set; }
		}
	}

	public interface ISharedPreferences
	{
		bool GetBoolean(string key, bool defValue);
		string GetString(string key, string defValue);
		ISharedPreferencesEditor Edit();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutBoolean(string key, bool value);
		ISharedPreferencesEditor PutString(string key, string value);
		void Apply();
		bool Commit();
	}

	/// <summary>
	/// Preferences kept as a JSON object in a file of the app's data folder.
	/// </summary>
	class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
	{
		static readonly object fileLock = new object();
		readonly string path;
		readonly Dictionary<string, string> changes = new Dictionary<string, string>();

		public SharedPreferences(string path)
		{
			this.path = path;
		}

		Dictionary<string, string> Read()
		{
			lock (fileLock)
			{
				return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
			}
		}

		public bool GetBoolean(string key, bool defValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? bool.Parse(value) : defValue;
		}

		public string GetString(string key, string defValue)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : defValue;
		}

		public ISharedPreferencesEditor Edit()
		{
			return new SharedPreferences(path);
		}

		public ISharedPreferencesEditor PutBoolean(string key, bool value)
		{
			changes[key] = value.ToString();
			return this;
		}

		public ISharedPreferencesEditor PutString(string key, string value)
		{
			changes[key] = value;
			return this;
		}

		public void Apply()
		{
			// Apply writes the file at once in this stub; Android updates memory at once and
			// writes to disk in the background.
			Commit();
		}

		public bool Commit()
		{
			lock (fileLock)
			{
				var values = Read();
				foreach (var change in changes)
				{
					values[change.Key] = change.Value;
				}
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllText(path, JsonSerializer.Serialize(values));
			}
			// A failed write throws here instead of returning false as on Android.
			return true;
		}
	}
}

namespace Android.Preferences
{
	using Android.Content;

	public static class PreferenceManager
	{
		public static ISharedPreferences GetDefaultSharedPreferences(Context context)
		{
			string data = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			return new SharedPreferences(Path.Combine(data, "shared_prefs", context.PackageName + "_preferences.json"));
		}
	}
}

namespace Android.Net
{
	/// <summary>
	/// The device's network: connected unless switched off.
	/// </summary>
	public class ConnectivityManager : Java.Lang.Object
	{
		/// <summary>
		/// The device's network switch (stand-in only).
		/// </summary>
		public static bool NetworkOn = true;

		public NetworkInfo ActiveNetworkInfo
		{
			get { return NetworkOn ? new NetworkInfo() : null; }
		}
	}

	public class NetworkInfo : Java.Lang.Object
	{
		public bool IsConnected
		{
			// Always true in this stub; on Android it reports whether the network is connected.
			get { return true; }
		}
	}
}
