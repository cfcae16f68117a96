// Stand-in for Mono.Android's Java.Lang.Object, Android.Runtime, Android.OS (Bundle, Handler, IBinder),
// the framework's Android.Resource ids and the namespaces the app names in using directives.
using System;
using System.Collections.Generic;
using Android.Host;

namespace Java.Lang
{
	public class Object
	{
		public Object () { }
		public Object (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
	}

	// What a Java collection hands out for a .NET value that is not a Java object.
	internal class Boxed : Object
	{
		internal readonly object m_value;
		internal Boxed (object value) { m_value = value; }
		public override string ToString () => m_value?.ToString ();
		internal static Object Wrap (object value) => value == null ? null : value as Object ?? new Boxed (value);
	}
}

namespace Java.Util { internal class Namespace { } }
namespace Android.Webkit { internal class Namespace { } }
namespace Android.Telephony { internal class Namespace { } }
namespace Android.Preferences { internal class Namespace { } }

namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

	public static class ResourceIdManager
	{
		public static void UpdateIdValues () { }
	}
}

namespace Android.OS
{
	public interface IBinder { }

	public class Bundle : Java.Lang.Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object> ();
		public void PutString (string key, string value) { m_values[key] = value; }
		public string GetString (string key) => m_values.TryGetValue (key, out object v) ? v as string : null;
	}

	// Posts to the queue of the thread that creates it, as a Handler bound to that thread's Looper.
	public class Handler : Java.Lang.Object
	{
		readonly Device m_device = Device.Current ?? throw new InvalidOperationException ("Can't create handler inside thread that has not called Looper.prepare()");
		public bool PostDelayed (Action action, long delayMillis) { m_device.PostDelayed (action, delayMillis); return true; }
	}
}

namespace Android
{
	public sealed class Resource
	{
		public sealed class Id
		{
			public const int Home = 16908332;
			public const int Text1 = 16908308;
		}
		public sealed class Layout
		{
			public const int SimpleListItem1 = 17367043;
			public const int SimpleSpinnerItem = 17367048;
			public const int SimpleSpinnerDropDownItem = 17367049;
			public const int SimpleListItemMultipleChoice = 17367059;
		}
		public sealed class String
		{
			public const int Cancel = 17039360;
			public const int Ok = 17039370;
		}
		public sealed class Style
		{
			public const int TextAppearanceLarge = 16973890;
			public const int TextAppearanceMedium = 16973892;
			public const int TextAppearanceSmall = 16973894;
		}
	}
}
