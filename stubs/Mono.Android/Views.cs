// Stand-in for Mono.Android's Android.Views: views and view groups, the window, menus, and the layout
// inflater that builds views from Resources/layout/<name>.axml as Android inflates a layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.Widget;
using Android.Widget;
using OxyPlot.XamarinAndroid;
using SignaturePad;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
	public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }
	public enum DescendantFocusability { BlockDescendants = 0x60000 }

	[Flags]
	public enum GravityFlags { CenterHorizontal = 1, CenterVertical = 16, Center = 17, Start = 8388611 }

	public class InflateException : Exception
	{
		public InflateException (string message) : base (message) { }
	}

	public class View : Java.Lang.Object
	{
		internal ViewGroup m_parent;
		internal string m_background;

		public View (Context context) { Context = context; }
		public Context Context { get; }
		public int Id { get; set; } = -1;
		public ViewStates Visibility { get; set; }
		public bool Enabled { get; set; } = true;
		public ViewGroup.LayoutParams LayoutParameters { get; set; }
		public int PaddingLeft { get; private set; }
		public int PaddingRight { get; private set; }
		public event EventHandler Click;

		public virtual bool PerformClick () { Click?.Invoke (this, EventArgs.Empty); return Click != null; }
		/// <summary>
		/// Top and bottom are dropped and only left and right padding are kept, while Android
		/// stores all four sides.
		/// </summary>
		public void SetPadding (int left, int top, int right, int bottom) { PaddingLeft = left; PaddingRight = right; }
		public void SetBackgroundResource (int resid) { m_background = Context.Resources.Drawable (resid); }
		public void SetBackgroundColor (Color color) { m_background = color.ToString (); }
		public T FindViewById<T> (int id) where T : View => (T)Find (id);

		internal virtual View Find (int id) => Id == id ? this : null;
		internal virtual IEnumerable<View> All () { yield return this; }

		// One line of the screen: id name, kind, text and state.
		internal virtual string ScreenText => null;
		internal virtual string ScreenState => "";
		internal string Line ()
		{
			string name = Id == -1 ? null : Id == Android.Resource.Id.Text1 ? "text1" : Context.Resources.Name ("Id", Id, false) ?? "#" + Id;
			string text = ScreenText;
			return (name != null ? name + " " : "") + GetType ().Name + (text != null ? " \"" + text + "\"" : "") + ScreenState
				+ (Enabled ? "" : " disabled") + (Visibility == ViewStates.Visible ? "" : " " + Visibility.ToString ().ToLowerInvariant ());
		}
		internal virtual void Dump (StringBuilder sb, string indent) { sb.Append (indent).AppendLine (Line ()); }
	}

	public class ViewGroup : View
	{
		internal readonly List<View> m_children = new List<View> ();

		public ViewGroup (Context context) : base (context) { }
		public DescendantFocusability DescendantFocusability { get; set; }
		public int ChildCount => m_children.Count;
		public View GetChildAt (int index) => index >= 0 && index < m_children.Count ? m_children[index] : null;
		public void AddView (View child) => AddView (child, -1);

		public void AddView (View child, int index)
		{
			if (child.m_parent != null)
				throw new InvalidOperationException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (index > m_children.Count)
				throw new ArgumentOutOfRangeException (nameof (index), $"index={index} count={m_children.Count}");
			m_children.Insert (index < 0 ? m_children.Count : index, child);
			child.m_parent = this;
		}

		public void RemoveViewAt (int index)
		{
			m_children[index].m_parent = null;
			m_children.RemoveAt (index);
		}

		internal override View Find (int id) => base.Find (id) ?? m_children.Select (c => c.Find (id)).FirstOrDefault (v => v != null);
		internal override IEnumerable<View> All () => base.All ().Concat (m_children.SelectMany (c => c.All ()));

		internal override void Dump (StringBuilder sb, string indent)
		{
			base.Dump (sb, indent);
			for (int i = 0; i < m_children.Count; i++) {
				if (m_children[i] is TableRow row) {
					sb.Append (indent).Append ("  row ").Append (i).Append (": ").Append (string.Join (" | ", row.m_children.Select (c => c.ScreenText ?? c.GetType ().Name)))
						.AppendLine ((row.Enabled ? "" : " disabled") + (row.Visibility == ViewStates.Visible ? "" : " " + row.Visibility.ToString ().ToLowerInvariant ()));
					foreach (View cell in row.m_children.Where (c => c.Id != -1))
						cell.Dump (sb, indent + "    ");
				} else
					m_children[i].Dump (sb, indent + "  ");
			}
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public LayoutParams (int width, int height) { Width = width; Height = height; }
			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
			/// <summary>
			/// Margins are ignored, unlike Android, which stores them for the parent's layout pass.
			/// </summary>
			public void SetMargins (int left, int top, int right, int bottom) { }
		}
	}

	public class Window : Java.Lang.Object
	{
		internal string m_title;
		/// <summary>
		/// Always true and nothing is recorded, while Android returns whether the feature is
		/// supported and throws once content has been set.
		/// </summary>
		public bool RequestFeature (WindowFeatures featureId) => true;
		public void SetTitle (string title) { m_title = title; }
		/// <summary>
		/// The window's size here, and its gravity below, are ignored, while Android applies both
		/// to the window's attributes.
		/// </summary>
		public void SetLayout (int width, int height) { }
		public void SetGravity (GravityFlags gravity) { }
	}

	public interface IMenu
	{
		IMenuItem FindItem (int id);
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		IMenuItem SetEnabled (bool enabled);
	}

	internal class Menu : Java.Lang.Object, IMenu
	{
		internal readonly List<MenuItem> m_items = new List<MenuItem> ();
		public IMenuItem FindItem (int id) => m_items.FirstOrDefault (i => i.ItemId == id);
	}

	internal class MenuItem : Java.Lang.Object, IMenuItem
	{
		internal string m_title, m_name;
		internal bool m_enabled = true;
		public int ItemId { get; internal set; }
		public IMenuItem SetEnabled (bool enabled) { m_enabled = enabled; return this; }
	}

	public class MenuInflater : Java.Lang.Object
	{
		static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		readonly Context m_context;
		internal MenuInflater (Context context) { m_context = context; }

		public void Inflate (int menuRes, IMenu menu)
		{
			var res = m_context.Resources;
			// Items land in one flat list, nested ones included, with only their id, title and
			// enabled state, while Android's MenuInflater builds submenus and also reads icons,
			// groups and visibility.
			foreach (XElement item in res.Menu (menuRes).Descendants ("item")) {
				string id = ((string)item.Attribute (A + "id") ?? "").Replace ("@+id/", "").Replace ("@id/", "");
				((Menu)menu).m_items.Add (new MenuItem { ItemId = res.Id ("Id", id), m_name = id, m_title = res.Text ((string)item.Attribute (A + "title") ?? ""), m_enabled = (string)item.Attribute (A + "enabled") != "false" });
			}
		}
	}

	public class LayoutInflater : Java.Lang.Object
	{
		static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
		static readonly Dictionary<string, Func<Context, View>> s_kinds = new Dictionary<string, Func<Context, View>> {
			["LinearLayout"] = c => new LinearLayout (c), ["RelativeLayout"] = c => new RelativeLayout (c), ["FrameLayout"] = c => new FrameLayout (c),
			["ScrollView"] = c => new ScrollView (c), ["HorizontalScrollView"] = c => new HorizontalScrollView (c), ["TableLayout"] = c => new TableLayout (c),
			["TableRow"] = c => new TableRow (c), ["TextView"] = c => new TextView (c), ["EditText"] = c => new EditText (c), ["Button"] = c => new Button (c),
			["ImageButton"] = c => new ImageButton (c), ["ImageView"] = c => new ImageView (c), ["RadioButton"] = c => new RadioButton (c),
			["RadioGroup"] = c => new RadioGroup (c), ["CheckBox"] = c => new CheckBox (c), ["Spinner"] = c => new Spinner (c), ["ListView"] = c => new ListView (c),
			["View"] = c => new View (c), ["android.support.v4.widget.drawerlayout"] = c => new DrawerLayout (c),
			["oxyplot.xamarinandroid.plotview"] = c => new PlotView (c), ["signaturepad.signaturepadview"] = c => new SignaturePadView (c),
		};
		readonly Context m_context;
		internal LayoutInflater (Context context) { m_context = context; }

		public View Inflate (int resource, ViewGroup root) => Inflate (resource, root, root != null);

		public View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			View view = resource == Android.Resource.Layout.SimpleSpinnerItem || resource == Android.Resource.Layout.SimpleListItem1
				|| resource == Android.Resource.Layout.SimpleSpinnerDropDownItem || resource == Android.Resource.Layout.SimpleListItemMultipleChoice
				? new TextView (m_context) { Id = Android.Resource.Id.Text1 } : Build (m_context.Resources.Layout (resource));
			if (root == null || !attachToRoot)
				return view;
			root.AddView (view);
			return root;
		}

		View Build (XElement e)
		{
			string tag = e.Name.LocalName;
			if (!s_kinds.TryGetValue (tag.Contains ('.') ? tag.ToLowerInvariant () : tag, out var create))
				throw new InflateException ($"Binary XML file line #{((IXmlLineInfo)e).LineNumber}: Error inflating class {tag}");
			View v = create (m_context);
			var res = m_context.Resources;
			// Only these attributes are read; layout_ attributes and styles are skipped, so
			// LayoutParameters stays null after inflation, while Android builds layout params from
			// the layout_ attributes.
			foreach (XAttribute a in e.Attributes ().Where (a => a.Name.Namespace == A)) {
				switch (a.Name.LocalName) {
				case "id":
					v.Id = a.Value.StartsWith ("@android:id/") ? (int)typeof (Android.Resource.Id).GetField (a.Value.Substring (12), BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase).GetRawConstantValue ()
						: res.Id ("Id", a.Value.Substring (a.Value.IndexOf ('/') + 1));
					break;
				case "text": if (v is TextView t) t.Text = res.Text (a.Value); break;
				case "visibility": v.Visibility = a.Value == "gone" ? ViewStates.Gone : a.Value == "invisible" ? ViewStates.Invisible : ViewStates.Visible; break;
				case "enabled": v.Enabled = a.Value != "false"; break;
				case "checked": if (v is CompoundButton b) b.Checked = a.Value == "true"; break;
				case "src": if (v is ImageView i && a.Value.StartsWith ("@drawable/")) i.SetImageResource (res.Id ("Drawable", a.Value.Substring (10))); break;
				case "background": if (a.Value.StartsWith ("@drawable/")) v.SetBackgroundResource (res.Id ("Drawable", a.Value.Substring (10))); break;
				case "choiceMode": if (v is ListView l) l.m_choiceMode = a.Value == "multipleChoice" ? 2 : a.Value == "singleChoice" ? 1 : 0; break;
				}
			}
			if (v is ViewGroup g)
				foreach (XElement child in e.Elements ().Where (c => c.Name.LocalName != "requestFocus"))
					g.AddView (Build (child));
			return v;
		}
	}
}
