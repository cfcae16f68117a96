// Stand-in for Mono.Android's Android.Graphics, Android.Util (Log writes to the device's output as logcat),
// Android.Locations and Android.Net (driven by the device's state), Android.Text, Android.Provider, and the
// support library's DrawerLayout and ActionBarDrawerToggle.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.Graphics
{
	public struct Color
	{
		readonly uint m_argb;
		Color (uint argb) { m_argb = argb; }
		public static Color Rgb (int red, int green, int blue) => new Color (0xff000000u | (uint)(red << 16 | green << 8 | blue));
		public static Color Black => new Color (0xff000000u);
		public static Color Red => new Color (0xffff0000u);
		public static Color DimGray => new Color (0xff696969u);
		public static Color Transparent => new Color (0u);
		public override string ToString () => "#" + m_argb.ToString ("x8");
	}

	[Flags]
	public enum PaintFlags { UnderlineText = 8 }
	public enum TypefaceStyle { Normal = 0, BoldItalic = 3 }

	public class Typeface : Java.Lang.Object
	{
		public static Typeface Serif { get; } = new Typeface ();
		public static Typeface SansSerif { get; } = new Typeface ();
	}
}

namespace Android.Util
{
	public enum ComplexUnitType { Dip = 1, Sp = 2 }

	public class DisplayMetrics : Java.Lang.Object
	{
		/// <summary>
		/// Both values are fixed in this stub, whereas Android reports the screen's real density
		/// and width in pixels.
		/// </summary>
		public float Density => 1f;
		public int WidthPixels => 1280;
	}

	public static class Log
	{
		public static int Info (string tag, string msg) => Write ("I", tag, msg);
		/// <summary>
		/// Returns 0 every time, where Android's Log returns the number of bytes written.
		/// </summary>
		static int Write (string level, string tag, string msg) { Device.Current?.Print (level + "/" + tag + ": " + msg); return 0; }
	}
}

namespace Android.Locations
{
	public enum Availability { Available = 2 }
	public enum Accuracy { Fine = 1 }

	public class Criteria : Java.Lang.Object
	{
		public Accuracy Accuracy { get; set; }
	}

	public class Location : Java.Lang.Object
	{
		public Location (string provider) { Provider = provider; }
		public string Provider { get; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
	}

	public interface ILocationListener
	{
		void OnLocationChanged (Location location);
		void OnProviderDisabled (string provider);
		void OnProviderEnabled (string provider);
		void OnStatusChanged (string provider, Availability status, Bundle extras);
	}

	// The gps provider is on while the device's location is on; the network provider also needs the network.
	public class LocationManager : Java.Lang.Object
	{
		public const string GpsProvider = "gps";
		public const string NetworkProvider = "network";
		readonly Device m_device;
		internal readonly List<ILocationListener> m_listeners = new List<ILocationListener> ();
		internal LocationManager (Device device) { m_device = device; }

		public bool IsProviderEnabled (string provider) => provider == GpsProvider ? m_device.Gps : provider == NetworkProvider && m_device.Gps && m_device.Net;

		public IList<string> GetProviders (Criteria criteria, bool enabledOnly)
		{
			var all = criteria?.Accuracy == Accuracy.Fine ? new[] { GpsProvider } : new[] { GpsProvider, NetworkProvider };
			return all.Where (p => !enabledOnly || IsProviderEnabled (p)).ToList ();
		}

		public void RequestLocationUpdates (string provider, long minTime, float minDistance, ILocationListener listener)
		{
			if (provider != GpsProvider && provider != NetworkProvider)
				throw new ArgumentException ("provider doesn't exist: " + provider);
			lock (m_listeners)
				if (!m_listeners.Contains (listener))
					m_listeners.Add (listener);
		}

		public void RemoveUpdates (ILocationListener listener) { lock (m_listeners) m_listeners.Remove (listener); }
	}
}

namespace Android.Net
{
	public class Uri : Java.Lang.Object
	{
		readonly string m_text;
		Uri (string text) { m_text = text; }
		public static Uri Parse (string uriString) => new Uri (uriString);
		public override string ToString () => m_text;
	}

	public class NetworkInfo : Java.Lang.Object
	{
		/// <summary>
		/// Always true in this stub, while Android reports whether the network is really connected;
		/// here a missing network already gives no NetworkInfo at all.
		/// </summary>
		public bool IsConnected => true;
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		readonly Device m_device;
		internal ConnectivityManager (Device device) { m_device = device; }
		public NetworkInfo ActiveNetworkInfo => m_device.Net ? new NetworkInfo () : null;
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs { }
}

namespace Android.Text.Method
{
	public interface ITransformationMethod { }
	public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod { }
}

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
	}
}

namespace Android.Support.V4.Widget
{
	// The drawer of the device never opens: there is no swipe and the app opens it nowhere.
	public class DrawerLayout : ViewGroup
	{
		public DrawerLayout (Context context) : base (context) { }
		/// <summary>
		/// The listener is dropped, unlike Android, which calls it as the drawer opens, slides and
		/// closes.
		/// </summary>
		public void SetDrawerListener (IDrawerListener listener) { }
		public void SetDrawerShadow (int resId, int gravity) { Context.Resources.Drawable (resId); }
		public void CloseDrawer (View drawerView) { }

		public interface IDrawerListener
		{
			void OnDrawerClosed (View drawerView);
			void OnDrawerOpened (View drawerView);
			void OnDrawerSlide (View drawerView, float slideOffset);
			void OnDrawerStateChanged (int newState);
		}
	}
}

namespace Android.Support.V4.App
{
	public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
	{
		public ActionBarDrawerToggle (Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
		{
			activity.Resources.Drawable (drawerImageRes);
		}
		public virtual void OnDrawerClosed (View drawerView) { }
		public virtual void OnDrawerOpened (View drawerView) { }
		public virtual void OnDrawerSlide (View drawerView, float slideOffset) { }
		public virtual void OnDrawerStateChanged (int newState) { }
		/// <summary>
		/// Does nothing here, while the support library's toggle syncs its indicator with the
		/// drawer's state.
		/// </summary>
		public void SyncState () { }
		public void OnConfigurationChanged (Configuration newConfig) { }
	}
}
