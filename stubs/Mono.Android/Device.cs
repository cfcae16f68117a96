// Stand-in for an Android device: the installed packages, the app's activity stack, its services and
// receivers, the main thread's message queue, the device's state (location, network), and what the
// screen shows. Device commands (tap, type, back, ...) act on it as a user would.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Locations;
using Android.Net;
using Android.Views;
using Android.Widget;
using SignaturePad;

namespace Android.Host
{
	// An installed package: its assembly, resources, application object, services and manifest receivers.
	internal class Package
	{
		internal string Name;
		internal Assembly Assembly;
		internal Resources Resources;
		internal Application Application;
		internal readonly List<Type> Services = new List<Type> ();
		internal readonly List<(Type type, string[] actions)> Receivers = new List<(Type, string[])> ();
	}

	public class Device
	{
		[ThreadStatic] static Device t_current;
		static Device s_last;
		/// <summary>
		/// Current falls back to the last device created or entered. So a Handler built on a thread
		/// that never entered a device still binds to that device's queue, where Android throws
		/// because the thread has no Looper.
		/// </summary>
		internal static Device Current => t_current ?? s_last;

		readonly object m_lock = new object ();
		readonly Queue<Action> m_queue = new Queue<Action> ();
		readonly List<(long due, long seq, Action action)> m_delayed = new List<(long, long, Action)> ();
		long m_clock, m_seq;
		volatile Thread m_ui;
		readonly Dictionary<string, Package> m_packages = new Dictionary<string, Package> ();
		readonly List<Activity> m_stack = new List<Activity> ();
		readonly Dictionary<Type, Service> m_services = new Dictionary<Type, Service> ();
		int m_startId;
		readonly List<(Context context, BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags)> m_receivers = new List<(Context, BroadcastReceiver, IntentFilter, ReceiverFlags)> ();
		readonly Dictionary<string, SharedPreferences> m_preferences = new Dictionary<string, SharedPreferences> ();
		readonly LocationManager m_location;
		readonly ConnectivityManager m_connectivity;
		readonly StringBuilder m_output = new StringBuilder ();
		readonly List<string> m_toasts = new List<string> ();

		public Device ()
		{
			m_location = new LocationManager (this);
			m_connectivity = new ConnectivityManager (this);
			s_last = this;
		}

		public bool Gps { get; set; } = true;
		public bool Net { get; set; } = true;
		public Location LastLocation { get; private set; }
		public Action<string> Echo { get; set; }
		public string Output { get { lock (m_lock) return m_output.ToString (); } }
		public IReadOnlyList<Activity> Activities => m_stack.ToList ();
		public Activity Top => m_stack.LastOrDefault ();
		public Application GetApplication (string package) => m_packages[package].Application;

		// Installs a package: creates its [Application] class and registers its [Service] and [BroadcastReceiver] classes.
		public void Install (string name, Assembly assembly)
		{
			var p = new Package { Name = name, Assembly = assembly, Resources = new Resources (assembly) };
			Type app = assembly.GetTypes ().FirstOrDefault (t => t.IsSubclassOf (typeof (Application)) && t.IsDefined (typeof (ApplicationAttribute), false));
			p.Application = app != null ? (Application)Activator.CreateInstance (app, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) : new Application ();
			p.Application.Attach (this, p);
			foreach (Type t in assembly.GetTypes ()) {
				if (t.IsSubclassOf (typeof (Service)) && t.IsDefined (typeof (ServiceAttribute), false))
					p.Services.Add (t);
				if (t.IsSubclassOf (typeof (BroadcastReceiver)) && t.GetCustomAttribute<BroadcastReceiverAttribute> ()?.Enabled == true)
					p.Receivers.Add ((t, Actions (t)));
			}
			m_packages[name] = p;
			Within (p.Application.OnCreate);
		}

		// Starts the package's MainLauncher activity, as the launcher does.
		public void Launch (string package)
		{
			Type main = m_packages[package].Assembly.GetTypes ().FirstOrDefault (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true)
				?? throw new ActivityNotFoundException ($"{package} has no MainLauncher activity");
			Within (() => StartActivity (null, new Intent (null, main) { Flags = ActivityFlags.NewTask }));
		}

		// Runs one device command and the app until it is idle; returns what it printed.
		public string Run (string commandLine)
		{
			string line = commandLine.Trim ();
			int start;
			lock (m_lock)
				start = m_output.Length;
			if (line.Length > 0 && !line.StartsWith ("#")) {
				int sp = line.IndexOf (' ');
				string verb = sp < 0 ? line : line.Substring (0, sp), arg = sp < 0 ? "" : line.Substring (sp + 1).Trim ();
				if (verb != "screen")
					lock (m_lock)
						m_toasts.Clear ();
				Within (() => { Drain (); Exec (verb, arg); });
			}
			lock (m_lock)
				return m_output.ToString (start, m_output.Length - start);
		}

		void Exec (string verb, string arg)
		{
			string[] args = arg.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			string rest = args.Length > 0 ? arg.Substring (args[0].Length).Trim () : "";
			switch (verb) {
			case "screen":
				Print (Screen ());
				break;
			case "tap":
				Tap (ViewOnScreen (arg));
				break;
			case "row":
				View table = ViewOnScreen (args[0]);
				int n = int.Parse (rest);
				if (table is ListView list) {
					if (Reachable (list))
						list.Tap (n);
				} else
					Tap ((table as ViewGroup)?.GetChildAt (n) ?? throw new ArgumentException ($"{args[0]} has no child {n}"));
				break;
			case "type":
				var edit = ViewOnScreen (args[0]) as EditText ?? throw new ArgumentException ($"{args[0]} is not an EditText");
				if (Reachable (edit))
					edit.Text = rest;
				break;
			case "pick":
				var spinner = ViewOnScreen (args[0]) as Spinner ?? throw new ArgumentException ($"{args[0]} is not a Spinner");
				int item = int.Parse (rest);
				if (item < 0 || item >= (spinner.Adapter?.Count ?? 0))
					throw new ArgumentException ($"{args[0]} has no item {item}");
				if (Reachable (spinner))
					spinner.SetSelection (item);
				break;
			case "menu":
				Menu (arg);
				break;
			case "back":
				Activity top = TopActivity;
				if (TopDialog is Dialog open) {
					open.Dismiss ();
					Print ("dialog cancelled");
				} else
					top.OnBackPressed ();
				break;
			case "dialog":
				var dialog = TopDialog as AlertDialog ?? throw new ArgumentException ("no dialog with buttons is open");
				dialog.Press (arg == "ok" || (arg == "cancel" ? false : throw new ArgumentException ("dialog ok|cancel")));
				break;
			case "date":
				var picker = TopDialog as DatePickerDialog ?? throw new ArgumentException ("no date picker is open");
				picker.DatePicker.Set (DateTime.ParseExact (arg, "yyyy/MM/dd", CultureInfo.InvariantCulture));
				picker.Press (true);
				break;
			case "sign":
				var pad = OnScreen ().OfType<SignaturePadView> ().FirstOrDefault () ?? throw new ArgumentException ("no signature pad on the screen");
				if (Reachable (pad))
					pad.Draw (arg.Split (';', StringSplitOptions.RemoveEmptyEntries).Select (p => p.Split (',')).Select (xy => new PointF (float.Parse (xy[0], CultureInfo.InvariantCulture), float.Parse (xy[1], CultureInfo.InvariantCulture))).ToList ());
				break;
			case "gps":
				Gps = OnOff (arg);
				break;
			case "net":
				Net = OnOff (arg);
				break;
			case "fix":
				var fix = new Location (LocationManager.GpsProvider) { Latitude = double.Parse (args[0], CultureInfo.InvariantCulture), Longitude = double.Parse (rest, CultureInfo.InvariantCulture) };
				LastLocation = fix;
				lock (m_location.m_listeners)
					foreach (ILocationListener l in m_location.m_listeners.ToList ())
						Post (() => l.OnLocationChanged (fix));
				break;
			case "start":
				Type type = m_packages.Values.SelectMany (p => p.Assembly.GetTypes ()).FirstOrDefault (t => t.Name == args[0] && t.IsSubclassOf (typeof (Activity)))
					?? throw new ArgumentException ($"no activity {args[0]}");
				var intent = new Intent (null, type) { Flags = ActivityFlags.NewTask };
				foreach (string kv in args.Skip (1)) {
					// A whole number goes in as an int extra, as `am start --ei` puts it; the rest as strings.
					string key = kv.Substring (0, Math.Max (0, kv.IndexOf ('='))), value = kv.Substring (kv.IndexOf ('=') + 1);
					if (int.TryParse (value, out int number))
						intent.PutExtra (key, number);
					else
						intent.PutExtra (key, value);
				}
				StartActivity (null, intent);
				break;
			case "wait":
				DateTime end = DateTime.UtcNow.AddSeconds (double.Parse (arg, CultureInfo.InvariantCulture));
				while (DateTime.UtcNow < end) {
					Drain ();
					Thread.Sleep (20);
				}
				break;
			default:
				throw new ArgumentException ($"unknown command {verb}");
			}
		}

		static bool OnOff (string arg) => arg == "on" || (arg == "off" ? false : throw new ArgumentException ("expected on or off"));

		Activity TopActivity => Top ?? throw new InvalidOperationException ("no activity is open: the app is closed");
		Dialog TopDialog => Top?.m_dialogs.LastOrDefault ();

		// The views a user sees: those of the open dialogs, topmost first, then the activity's.
		IEnumerable<View> OnScreen () => TopActivity.m_dialogs.AsEnumerable ().Reverse ().Where (d => d.m_view != null).SelectMany (d => d.m_view.All ())
			.Concat (TopActivity.m_content?.All () ?? Enumerable.Empty<View> ());

		View ViewOnScreen (string name)
		{
			int id = TopActivity.Resources.Id ("Id", name);
			return OnScreen ().FirstOrDefault (v => v.Id == id) ?? throw new ArgumentException ($"no view {name} on the screen of {TopActivity.GetType ().Name}");
		}

		// A touch reaches a view that is enabled and shown, and not behind a dialog.
		bool Reachable (View v)
		{
			string why = null;
			if (TopDialog is Dialog d && !(d.m_view?.All ().Contains (v) ?? false))
				why = "a dialog is open";
			else if (!v.Enabled)
				why = "it is disabled";
			for (View p = v; p != null && why == null; p = p.m_parent)
				if (p.Visibility != ViewStates.Visible)
					why = "it is not visible";
			if (why != null)
				Print ($"ignored ({why}): {v.Line ()}");
			return why == null;
		}

		void Tap (View v)
		{
			if (Reachable (v))
				v.PerformClick ();
		}

		void Menu (string name)
		{
			Activity a = TopActivity;
			if (TopDialog != null) {
				Print ("ignored (a dialog is open): menu " + name);
				return;
			}
			MenuItem item;
			if (name == "home") {
				if (!a.ActionBar.HomeEnabled) {
					Print ("ignored (the home button is not enabled): menu home");
					return;
				}
				item = new MenuItem { ItemId = Android.Resource.Id.Home, m_name = "home" };
			} else {
				int id = a.Resources.Id ("Id", name);
				item = a.m_menu?.m_items.FirstOrDefault (i => i.ItemId == id) ?? throw new ArgumentException ($"no menu item {name} on {a.GetType ().Name}");
				a.OnPrepareOptionsMenu (a.m_menu);
				if (!item.m_enabled) {
					Print ("ignored (it is disabled): menu " + name);
					return;
				}
			}
			a.OnOptionsItemSelected (item);
		}

		// The top activity: title, views, options menu, open dialogs, and the toasts of the last command.
		public string Screen ()
		{
			var sb = new StringBuilder ();
			Activity a = Top;
			if (a == null)
				sb.AppendLine ("no activity (the app is closed)");
			else {
				sb.AppendLine ($"activity {a.GetType ().Name} \"{a.ScreenTitle}\"");
				a.m_content?.Dump (sb, "  ");
				foreach (MenuItem i in a.m_menu?.m_items ?? new List<MenuItem> ())
					sb.AppendLine ($"menu {i.m_name} \"{i.m_title}\"" + (i.m_enabled ? "" : " disabled"));
				foreach (Dialog d in a.m_dialogs) {
					sb.AppendLine ("dialog: " + d.Describe ());
					d.m_view?.Dump (sb, "  ");
				}
			}
			lock (m_lock)
				foreach (string t in m_toasts)
					sb.AppendLine ("toast: " + t);
			return sb.ToString ().TrimEnd ();
		}

		internal void Print (string text)
		{
			lock (m_lock) {
				m_output.AppendLine (text);
				Echo?.Invoke (text);
			}
		}

		internal void Toast (string text)
		{
			lock (m_lock)
				m_toasts.Add (text);
			Print ("toast: " + text);
		}

		internal void ShowDialog (Dialog d)
		{
			// Window failures throw InvalidOperationException in this stub, where Android throws
			// WindowManager.BadTokenException.
			Activity a = d.m_context as Activity ?? throw new InvalidOperationException ("Unable to add window -- token null is not for an application");
			if (a.m_destroyed)
				throw new InvalidOperationException ($"Unable to add window -- is your activity running? ({a.GetType ().Name})");
			if (!a.m_dialogs.Contains (d))
				a.m_dialogs.Add (d);
			Print ("dialog: " + d.Describe ());
		}

		// The main thread's queue. Runs on the thread that gives the device a command.
		internal void Post (Action action) { lock (m_lock) m_queue.Enqueue (action); }
		/// <summary>
		/// Delays are counted on a virtual clock, not in real time. Drain runs a delayed action as
		/// soon as the plain queue is empty, earliest due first and then in posting order, and
		/// moves m_clock up to its due time. Android instead waits the delay out.
		/// </summary>
		internal void PostDelayed (Action action, long delayMillis) { lock (m_lock) m_delayed.Add ((m_clock + delayMillis, ++m_seq, action)); }
		internal void RunOnUiThread (Action action) { if (Thread.CurrentThread == m_ui) action (); else Post (action); }

		// Runs the queue until it is empty; a delayed post runs once nothing else is waiting.
		void Drain ()
		{
			while (true) {
				Action next = null;
				lock (m_lock) {
					if (m_queue.Count > 0)
						next = m_queue.Dequeue ();
					else if (m_delayed.Count > 0) {
						var d = m_delayed.OrderBy (x => x.due).ThenBy (x => x.seq).First ();
						m_delayed.Remove (d);
						m_clock = Math.Max (m_clock, d.due);
						next = d.action;
					}
				}
				if (next == null)
					return;
				next ();
			}
		}

		void Within (Action action)
		{
			Device previous = t_current;
			Thread ui = m_ui;
			t_current = s_last = this;
			m_ui = Thread.CurrentThread;
			try {
				action ();
				Drain ();
			} finally {
				t_current = previous;
				m_ui = ui;
			}
		}

		internal void StartActivity (Context from, Intent intent)
		{
			// An intent with no class is not matched against any activity. The stub prints it and
			// returns, where Android looks for a matching activity and throws
			// ActivityNotFoundException if none exists.
			if (intent.m_type == null) {
				Print ("opened " + intent.Action + (intent.Data != null ? " " + intent.Data : ""));
				return;
			}
			Package p = m_packages.Values.FirstOrDefault (x => x.Assembly == intent.m_type.Assembly);
			if (p == null || !intent.m_type.IsSubclassOf (typeof (Activity)) || !intent.m_type.IsDefined (typeof (ActivityAttribute), false))
				throw new ActivityNotFoundException ($"Unable to find explicit activity class {intent.m_type.FullName}; have you declared this activity in your AndroidManifest.xml?");
			// The stub throws InvalidOperationException here, where Android throws an
			// AndroidRuntimeException with this message.
			if (from != null && !(from is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
				throw new InvalidOperationException ("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
			Post (() => LaunchActivity (p, intent));
		}

		void LaunchActivity (Package p, Intent intent)
		{
			if ((intent.Flags & ActivityFlags.ClearTask) != 0)
				foreach (Activity old in m_stack.AsEnumerable ().Reverse ().ToList ())
					Destroy (old, false);
			else
				Top?.Pause ();
			var a = (Activity)Activator.CreateInstance (intent.m_type);
			a.Attach (this, p);
			a.Intent = intent;
			m_stack.Add (a);
			Print ("start " + a.GetType ().Name);
			try {
				a.Create ();
				if (!a.m_finishing)
					a.Resume ();
			} catch {
				m_stack.Remove (a);
				throw;
			}
		}

		internal void Finish (Activity a)
		{
			if (a.m_finishing)
				return;
			a.m_finishing = true;
			Post (() => Destroy (a, true));
		}

		// Pauses and destroys an activity, drops the receivers it left registered, and resumes the one below.
		void Destroy (Activity a, bool resumeBelow)
		{
			int i = m_stack.IndexOf (a);
			if (i < 0)
				return;
			a.m_finishing = true;
			a.Pause ();
			m_stack.RemoveAt (i);
			a.Destroy ();
			int leaked;
			lock (m_lock)
				leaked = m_receivers.RemoveAll (r => r.context == a);
			if (leaked > 0)
				Print ($"E/ActivityThread: Activity {a.GetType ().Name} has leaked IntentReceiver; are you missing a call to unregisterReceiver()?");
			Print ("finish " + a.GetType ().Name);
			if (resumeBelow && m_stack.Count == 0)
				Print ("app closed");
			else if (resumeBelow && i == m_stack.Count)
				Top.Resume ();
		}

		static string[] Actions (Type t) => t.GetCustomAttributes<IntentFilterAttribute> ().SelectMany (f => f.Actions).ToArray ();

		// An intent to a service: by its type, or by an action in its [IntentFilter] within the package it names
		// (an implicit one throws, as since Android 5.0); created once, then started.
		internal void StartService (Intent intent)
		{
			if (intent.m_type == null && intent.Package == null)
				throw new ArgumentException ("Service Intent must be explicit: " + intent);
			var (p, type) = m_packages.Values.Where (x => intent.Package == null || x.Name == intent.Package).SelectMany (x => x.Services.Select (s => (x, s)))
				.FirstOrDefault (e => intent.m_type != null ? e.s == intent.m_type : Actions (e.s).Contains (intent.Action));
			if (type == null) {
				Print ($"W/ActivityManager: Unable to start service {intent} U=0: not found");
				return;
			}
			Post (() => {
				if (!m_services.TryGetValue (type, out Service s)) {
					s = (Service)Activator.CreateInstance (type, true);
					s.Attach (this, p);
					m_services[type] = s;
					s.OnCreate ();
				}
				// startId comes from one counter shared by all services of the device, so one
				// service's ids can skip values. On Android each service's ids count up 1, 2, 3 on
				// their own.
				s.OnStartCommand (intent, 0, ++m_startId);
			});
		}

		internal void SendBroadcast (Intent intent, string sender) => Post (() => {
			List<(Context context, BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags)> registered;
			lock (m_lock)
				registered = m_receivers.ToList ();
			foreach (var r in registered) {
				bool still;
				lock (m_lock)
					still = m_receivers.Contains (r);
				if (still && r.filter.m_actions.Contains (intent.Action) && (intent.Package == null || r.context.PackageName == intent.Package)
					&& (!r.flags.HasFlag (ReceiverFlags.NotExported) || r.context.PackageName == sender))
					r.receiver.OnReceive (r.context, intent);
			}
			foreach (Package p in m_packages.Values.Where (x => intent.Package == null || x.Name == intent.Package).ToList ())
				foreach (var (type, actions) in p.Receivers.Where (x => x.actions.Contains (intent.Action)))
					((BroadcastReceiver)Activator.CreateInstance (type, true)).OnReceive (p.Application, intent);
		});

		internal void RegisterReceiver (Context context, BroadcastReceiver receiver, IntentFilter filter, ReceiverFlags flags)
		{
			lock (m_lock)
				if (!m_receivers.Contains ((context, receiver, filter, flags)))
					m_receivers.Add ((context, receiver, filter, flags));
		}

		internal void UnregisterReceiver (BroadcastReceiver receiver)
		{
			lock (m_lock)
				if (m_receivers.RemoveAll (r => r.receiver == receiver) == 0)
					throw new ArgumentException ("Receiver not registered: " + receiver.GetType ().FullName);
		}

		/// <summary>
		/// Any name other than the location and connectivity services gives null in this stub,
		/// while Android returns a manager for each system service it knows.
		/// </summary>
		internal Java.Lang.Object GetSystemService (string name) => name == Context.LocationService ? m_location : name == Context.ConnectivityService ? (Java.Lang.Object)m_connectivity : null;

		internal ISharedPreferences Preferences (string file)
		{
			lock (m_preferences) {
				if (!m_preferences.TryGetValue (file, out SharedPreferences prefs))
					m_preferences[file] = prefs = new SharedPreferences ();
				return prefs;
			}
		}

		internal bool IsInstalled (string package) => m_packages.ContainsKey (package);
	}
}
