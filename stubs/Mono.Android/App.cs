// Stand-in for Mono.Android's Android.App: activities, the application, services, their attributes,
// the action bar, dialogs (AlertDialog, DatePickerDialog) and dialog fragments.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public bool MainLauncher { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ServiceAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string[] actions) { Actions = actions; }
		public string[] Actions { get; }
	}

	public class Application : Context
	{
		public Application () { }
		public Application (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
		public virtual void OnCreate () { }
	}

	public enum StartCommandResult { Sticky = 1 }

	[Flags]
	public enum StartCommandFlags { Redelivery = 1 }

	public abstract class Service : Context
	{
		public virtual void OnCreate () { }
		public virtual StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
		public virtual void OnDestroy () { }
		public abstract IBinder OnBind (Intent intent);
	}

	public class Activity : Context
	{
		internal View m_content;
		internal Menu m_menu;
		internal readonly List<Dialog> m_dialogs = new List<Dialog> ();
		internal bool m_resumed, m_finishing, m_destroyed;
		string m_title;

		public Intent Intent { get; set; }
		public Window Window { get; } = new Window ();
		public ActionBar ActionBar { get; } = new ActionBar ();
		public MenuInflater MenuInflater => new MenuInflater (this);
		public LayoutInflater LayoutInflater => new LayoutInflater (this);
		public FragmentManager FragmentManager => new FragmentManager (this);
		public string Title {
			get => m_title ?? GetType ().GetCustomAttribute<ActivityAttribute> ()?.Label ?? GetType ().Name;
			set => m_title = value;
		}

		public bool RequestWindowFeature (WindowFeatures featureId) => Window.RequestFeature (featureId);
		public void SetContentView (int layoutResID) { m_content = LayoutInflater.Inflate (layoutResID, null); }
		public T FindViewById<T> (int id) where T : View => (T)m_content?.Find (id);
		public void RunOnUiThread (Action action) => m_device.RunOnUiThread (action);
		public void Finish () => m_device.Finish (this);

		protected virtual void OnCreate (Bundle savedInstanceState) { }
		protected virtual void OnPostCreate (Bundle savedInstanceState) { }
		protected virtual void OnResume () { }
		protected virtual void OnPause () { }
		protected virtual void OnDestroy () { }
		public virtual bool OnCreateOptionsMenu (IMenu menu) => true;
		public virtual bool OnPrepareOptionsMenu (IMenu menu) => true;
		public virtual bool OnOptionsItemSelected (IMenuItem item) => false;
		public virtual void OnBackPressed () => Finish ();
		public virtual void OnConfigurationChanged (Configuration newConfig) { }

		// The lifecycle as the device drives it.
		internal void Create ()
		{
			OnCreate (null);
			var menu = new Menu ();
			// In this stub the options menu is built right after OnCreate and before OnPostCreate;
			// Android builds it later, after OnResume, when the activity's window is first shown.
			if (OnCreateOptionsMenu (menu))
				m_menu = menu;
			OnPostCreate (null);
		}
		internal void Resume () { if (!m_resumed) { m_resumed = true; OnResume (); } }
		internal void Pause () { if (m_resumed) { m_resumed = false; OnPause (); } }
		internal void Destroy () { m_destroyed = true; m_dialogs.Clear (); OnDestroy (); }
		internal string ScreenTitle => Window.m_title ?? Title;
	}

	[Flags]
	public enum ActionBarDisplayOptions { UseLogo = 1, ShowHome = 2, HomeAsUp = 4, ShowTitle = 8 }

	public class ActionBar : Java.Lang.Object
	{
		bool m_homeButton;
		public ActionBarDisplayOptions DisplayOptions { get; set; } = ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle;
		public void SetHomeButtonEnabled (bool enabled) { m_homeButton = enabled; }
		public void SetDisplayShowHomeEnabled (bool showHome) { Set (ActionBarDisplayOptions.ShowHome, showHome); }
		public void SetDisplayHomeAsUpEnabled (bool showHomeAsUp) { Set (ActionBarDisplayOptions.HomeAsUp, showHomeAsUp); }
		void Set (ActionBarDisplayOptions option, bool on) { DisplayOptions = on ? DisplayOptions | option : DisplayOptions & ~option; }
		internal bool HomeEnabled => m_homeButton || (DisplayOptions & ActionBarDisplayOptions.HomeAsUp) != 0;
	}

	public class Dialog : Java.Lang.Object
	{
		internal readonly Context m_context;
		internal View m_view;
		internal DialogFragment m_fragment;

		public Dialog (Context context) { m_context = context; }
		public Window Window { get; } = new Window ();
		public void Show () => m_context.m_device.ShowDialog (this);
		public void Dismiss () { (m_context as Activity)?.m_dialogs.Remove (this); }
		internal virtual string Describe () => "";
	}

	public class AlertDialog : Dialog
	{
		internal string m_title, m_message;
		internal string m_positive, m_negative;
		internal EventHandler<DialogClickEventArgs> m_onPositive, m_onNegative;

		internal AlertDialog (Context context) : base (context) { }
		internal override string Describe () => m_title + (m_message != null ? ": " + m_message : "") + (m_positive != null ? " [" + m_positive + "]" : "") + (m_negative != null ? " [" + m_negative + "]" : "");

		// Presses a button: the dialog closes and the button's handler runs.
		internal void Press (bool positive)
		{
			if ((positive ? m_positive : m_negative) == null)
				throw new ArgumentException ("the dialog has no " + (positive ? "positive" : "negative") + " button");
			// The dialog is removed before its handler runs; Android's AlertDialog delivers the
			// click to the handler first and dismisses the dialog afterwards.
			Dismiss ();
			(positive ? m_onPositive : m_onNegative)?.Invoke (this, new DialogClickEventArgs (positive ? -1 : -2));
		}

		public class Builder
		{
			readonly AlertDialog m_dialog;
			public Builder (Context context) { m_dialog = new AlertDialog (context); }
			public Builder SetTitle (string title) { m_dialog.m_title = title; return this; }
			public Builder SetMessage (string message) { m_dialog.m_message = message; return this; }
			public Builder SetPositiveButton (int textId, EventHandler<DialogClickEventArgs> handler) { m_dialog.m_positive = Text (textId); m_dialog.m_onPositive = handler; return this; }
			public Builder SetNegativeButton (int textId, EventHandler<DialogClickEventArgs> handler) { m_dialog.m_negative = Text (textId); m_dialog.m_onNegative = handler; return this; }
			/// <summary>
			/// Every Create and Show call on one builder hands out the same dialog object, whereas
			/// Android's builder makes a new dialog each time create is called.
			/// </summary>
			public AlertDialog Create () => m_dialog;
			public AlertDialog Show () { m_dialog.Show (); return m_dialog; }
			string Text (int id) => id == Android.Resource.String.Ok ? "OK" : id == Android.Resource.String.Cancel ? "Cancel" : m_dialog.m_context.GetString (id);
		}
	}

	public class DatePickerDialog : AlertDialog
	{
		public interface IOnDateSetListener
		{
			void OnDateSet (DatePicker view, int year, int month, int dayOfMonth);
		}

		public DatePickerDialog (Context context, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth) : base (context)
		{
			DatePicker = new DatePicker (context) { m_date = new DateTime (year, monthOfYear + 1, dayOfMonth) };
			m_positive = "OK";
			m_negative = "Cancel";
			m_onPositive = (o, e) => listener?.OnDateSet (DatePicker, DatePicker.m_date.Year, DatePicker.m_date.Month - 1, DatePicker.m_date.Day);
		}

		public DatePicker DatePicker { get; }
		internal override string Describe () => "date picker " + DatePicker.m_date.ToString ("yyyy/MM/dd", CultureInfo.InvariantCulture) + " [OK] [Cancel]";
	}

	public class Fragment : Java.Lang.Object
	{
		public Activity Activity { get; internal set; }
		public Bundle Arguments { get; set; }
		/// <summary>
		/// Before Show has set Activity this throws NullReferenceException, unlike Android, which
		/// throws IllegalStateException for a fragment that is not attached to an activity.
		/// </summary>
		public Resources Resources => Activity.Resources;
		public virtual void OnCreate (Bundle savedInstanceState) { }
		public virtual void OnActivityCreated (Bundle savedInstanceState) { }
		public virtual View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
		public virtual void OnResume () { }
	}

	public class DialogFragment : Fragment
	{
		public Dialog Dialog { get; private set; }
		public virtual Dialog OnCreateDialog (Bundle savedInstanceState) => new Dialog (Activity);
		public void Dismiss () => Dialog?.Dismiss ();

		// Committed on the next turn of the queue, as a fragment transaction is.
		public void Show (FragmentTransaction transaction, string tag)
		{
			Activity = transaction.m_activity;
			Activity.m_device.Post (() => {
				OnCreate (null);
				Dialog = OnCreateDialog (null);
				View view = OnCreateView (Activity.LayoutInflater, null, null);
				if (view != null)
					Dialog.m_view = view;
				Dialog.m_fragment = this;
				OnActivityCreated (null);
				Dialog.Show ();
				OnResume ();
			});
		}
	}

	public class FragmentManager : Java.Lang.Object
	{
		readonly Activity m_activity;
		internal FragmentManager (Activity activity) { m_activity = activity; }
		public FragmentTransaction BeginTransaction () => new FragmentTransaction { m_activity = m_activity };
	}

	public class FragmentTransaction : Java.Lang.Object
	{
		internal Activity m_activity;
	}
}
