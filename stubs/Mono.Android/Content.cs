// Stand-in for Mono.Android's Android.Content (Context, Intent, receivers, preferences), Android.Content.PM
// and Android.Content.Res (resources read from the Resources folder beside the app's assembly).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.Util;

namespace Android.Content
{
	public abstract class Context : Java.Lang.Object
	{
		public const string LocationService = "location";
		public const string ConnectivityService = "connectivity";
		internal Device m_device;
		internal Package m_package;

		internal void Attach (Device device, Package package) { m_device = device; m_package = package; }
		public Application Application => m_package.Application;
		public string PackageName => m_package.Name;
		public PackageManager PackageManager => new PackageManager (m_device);
		public Resources Resources => m_package.Resources;
		public string GetString (int resId) => Resources.GetString (resId);
		public void StartActivity (Intent intent) => m_device.StartActivity (this, intent);
		public void StartService (Intent service) => m_device.StartService (service);
		public void SendBroadcast (Intent intent) => m_device.SendBroadcast (intent, PackageName);
		/// <summary>
		/// Both overloads always return null in this stub; Android returns the current sticky
		/// broadcast that matches the filter, if there is one.
		/// </summary>
		public Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter) { m_device.RegisterReceiver (this, receiver, filter, 0); return null; }
		public Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags) { m_device.RegisterReceiver (this, receiver, filter, flags); return null; }
		public void UnregisterReceiver (BroadcastReceiver receiver) => m_device.UnregisterReceiver (receiver);
		public Java.Lang.Object GetSystemService (string name) => m_device.GetSystemService (name);
		public ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode) => m_device.Preferences (PackageName + "/" + name);
	}

	[Flags]
	public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000 }

	// A receiver registered NotExported gets only the broadcasts of its own package.
	[Flags]
	public enum ReceiverFlags { NotExported = 4 }

	public class Intent : Java.Lang.Object
	{
		public const string ActionView = "android.intent.action.VIEW";
		internal readonly Type m_type;
		internal readonly Dictionary<string, object> m_extras = new Dictionary<string, object> ();

		public Intent (string action) { Action = action; }
		public Intent (string action, Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent (Context packageContext, Type type) { m_type = type; }

		public string Action { get; set; }
		public Android.Net.Uri Data { get; set; }
		public string Package { get; private set; }
		public ActivityFlags Flags { get; set; }
		public Intent SetPackage (string packageName) { Package = packageName; return this; }
		public Intent SetFlags (ActivityFlags flags) { Flags = flags; return this; }

		Intent Put (string name, object value) { m_extras[name] = value; return this; }
		public Intent PutExtra (string name, string value) => Put (name, value);
		public Intent PutExtra (string name, int value) => Put (name, value);
		public Intent PutExtra (string name, bool value) => Put (name, value);
		public Intent PutExtra (string name, double value) => Put (name, value);
		public Intent PutStringArrayListExtra (string name, IList<string> value) => Put (name, value == null ? null : new List<string> (value));

		T Get<T> (string name, T def) => m_extras.TryGetValue (name, out object v) && v is T t ? t : def;
		public string GetStringExtra (string name) => Get<string> (name, null);
		public string GetCharSequenceExtra (string name) => Get<string> (name, null);
		public int GetIntExtra (string name, int defaultValue) => Get (name, defaultValue);
		public bool GetBooleanExtra (string name, bool defaultValue) => Get (name, defaultValue);
		public double GetDoubleExtra (string name, double defaultValue) => Get (name, defaultValue);
		public IList<string> GetStringArrayListExtra (string name) => Get<List<string>> (name, null);

		public override string ToString () => "Intent { " + (m_type != null ? "cmp=" + m_type.Name : "act=" + Action) + (Package != null ? " pkg=" + Package : "") + " }";
	}

	public class IntentFilter : Java.Lang.Object
	{
		internal readonly List<string> m_actions = new List<string> ();
		public void AddAction (string action) { m_actions.Add (action); }
	}

	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		public abstract void OnReceive (Context context, Intent intent);
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class BroadcastReceiverAttribute : Attribute
	{
		public bool Enabled { get; set; } = true;
	}

	public class ActivityNotFoundException : Exception
	{
		public ActivityNotFoundException (string message) : base (message) { }
	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }
		public int Which { get; }
	}

	public enum FileCreationMode { Private = 0 }

	public interface ISharedPreferences
	{
		bool Contains (string key);
		string GetString (string key, string defValue);
		ISharedPreferencesEditor Edit ();
	}

	public interface ISharedPreferencesEditor
	{
		ISharedPreferencesEditor PutString (string key, string value);
		bool Commit ();
	}

	// One preferences file of a package, kept in the device's memory.
	internal class SharedPreferences : Java.Lang.Object, ISharedPreferences
	{
		readonly Dictionary<string, string> m_values = new Dictionary<string, string> ();
		public bool Contains (string key) { lock (m_values) return m_values.ContainsKey (key); }
		public string GetString (string key, string defValue) { lock (m_values) return m_values.TryGetValue (key, out string v) ? v : defValue; }
		public ISharedPreferencesEditor Edit () => new Editor (this);

		class Editor : Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences m_prefs;
			readonly Dictionary<string, string> m_changes = new Dictionary<string, string> ();
			internal Editor (SharedPreferences prefs) { m_prefs = prefs; }
			public ISharedPreferencesEditor PutString (string key, string value) { m_changes[key] = value; return this; }
			public bool Commit ()
			{
				lock (m_prefs.m_values)
					foreach (var c in m_changes)
						m_prefs.m_values[c.Key] = c.Value;
				return true;
			}
		}
	}
}

namespace Android.Content.PM
{
	public enum ScreenOrientation { Landscape = 0, Portrait = 1 }

	[Flags]
	public enum PackageInfoFlags { Activities = 1 }

	public class PackageInfo : Java.Lang.Object
	{
		public string PackageName { get; internal set; }
	}

	public class PackageManager : Java.Lang.Object
	{
		readonly Device m_device;
		internal PackageManager (Device device) { m_device = device; }

		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags)
		{
			if (!m_device.IsInstalled (packageName))
				throw new NameNotFoundException (packageName);
			return new PackageInfo { PackageName = packageName };
		}

		public class NameNotFoundException : Exception
		{
			public NameNotFoundException (string name) : base (name) { }
		}
	}
}

namespace Android.Content.Res
{
	public class Configuration : Java.Lang.Object { }

	// A package's resources: the ids of its Resource class and the files of its Resources folder.
	public class Resources : Java.Lang.Object
	{
		readonly string m_dir;
		readonly Type m_class;
		readonly Dictionary<string, Dictionary<int, string>> m_names = new Dictionary<string, Dictionary<int, string>> ();
		Dictionary<string, object> m_values;

		internal Resources (Assembly assembly)
		{
			m_dir = Path.Combine (Path.GetDirectoryName (assembly.Location), "Resources");
			m_class = assembly.GetTypes ().FirstOrDefault (t => t.Name == "Resource" && t.GetNestedType ("Id") != null);
		}

		public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();

		public string GetString (int id)
		{
			string name = Name ("String", id);
			return Value<string> (name) ?? throw new NotFoundException ($"String resource ID #0x{id:x8} ({name}) is not in Resources/values");
		}

		public string[] GetStringArray (int id)
		{
			string name = Name ("Array", id);
			return Value<string[]> (name) ?? throw new NotFoundException ($"String array resource ID #0x{id:x8} ({name}) is not in Resources/values");
		}

		// The name of the field of Resource.<kind> whose value is id; null when there is none and must is false.
		internal string Name (string kind, int id, bool must = true)
		{
			Dictionary<int, string> names;
			lock (m_names) {
				if (!m_names.TryGetValue (kind, out names)) {
					names = new Dictionary<int, string> ();
					foreach (FieldInfo f in m_class?.GetNestedType (kind)?.GetFields (BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
						if (f.IsLiteral && f.FieldType == typeof (int))
							names.TryAdd ((int)f.GetRawConstantValue (), f.Name);
					m_names[kind] = names;
				}
			}
			if (names.TryGetValue (id, out string name) || !must)
				return name;
			throw new NotFoundException ($"Resource ID #0x{id:x8} is not a {kind.ToLowerInvariant ()} of the package");
		}

		internal int Id (string kind, string name)
		{
			FieldInfo f = m_class?.GetNestedType (kind)?.GetField (name, BindingFlags.Public | BindingFlags.Static);
			return f != null ? (int)f.GetRawConstantValue () : throw new NotFoundException ($"No resource Resource.{kind}.{name}");
		}

		internal XElement Layout (int id) => Xml ("layout", Name ("Layout", id));
		internal XElement Menu (int id) => Xml ("menu", Name ("Menu", id));

		// Checks that the drawable exists as a file, as loading it would; returns its name.
		internal string Drawable (int id)
		{
			string name = Name ("Drawable", id);
			if (Directory.Exists (m_dir) && Directory.GetDirectories (m_dir, "drawable*").SelectMany (Directory.GetFiles).Any (f => Path.GetFileNameWithoutExtension (f) == name))
				return name;
			throw new NotFoundException ($"Drawable resource ID #0x{id:x8} ({name}): no file Resources/drawable/{name}.*");
		}

		// An attribute value of a layout or menu: @string/x is looked up, anything else is literal.
		internal string Text (string value) => value.StartsWith ("@string/") ? GetString (Id ("String", value.Substring (8))) : value;

		XElement Xml (string folder, string name)
		{
			// Resources/<folder>/ first, then its qualified variants (layout-land, ...).
			string path = (Directory.Exists (m_dir) ? Directory.GetDirectories (m_dir, folder + "*").OrderBy (d => d.Length) : Enumerable.Empty<string> ())
				.Where (d => Path.GetFileName (d) == folder || Path.GetFileName (d).StartsWith (folder + "-"))
				.SelectMany (d => new[] { ".axml", ".xml" }.Select (ext => Path.Combine (d, name + ext))).FirstOrDefault (File.Exists);
			if (path == null)
				throw new NotFoundException ($"{folder} {name}: no file Resources/{folder}/{name}.axml");
			return XDocument.Load (path, LoadOptions.SetLineInfo).Root;
		}

		T Value<T> (string name) where T : class
		{
			lock (m_names) {
				if (m_values == null) {
					m_values = new Dictionary<string, object> ();
					string dir = Path.Combine (m_dir, "values");
					foreach (string file in Directory.Exists (dir) ? Directory.GetFiles (dir, "*.xml") : new string[0]) {
						foreach (XElement e in XDocument.Load (file).Root.Elements ()) {
							string key = (string)e.Attribute ("name");
							if (e.Name == "string")
								m_values[key] = Unescape (e.Value);
							else if (e.Name == "string-array")
								m_values[key] = e.Elements ("item").Select (i => Unescape (i.Value)).ToArray ();
						}
					}
					foreach (var item in m_values.Where (v => v.Value is string[]).ToList ())
						m_values[item.Key] = ((string[])item.Value).Select (s => s.StartsWith ("@string/") && m_values.TryGetValue (s.Substring (8), out object r) ? r as string : s).ToArray ();
				}
				return m_values.TryGetValue (name, out object v) ? v as T : null;
			}
		}

		static string Unescape (string s)
		{
			s = s.Trim ();
			if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"')
				s = s.Substring (1, s.Length - 2);
			return Regex.Replace (s, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
		}

		public class NotFoundException : Exception
		{
			public NotFoundException (string message) : base (message) { }
		}
	}
}
