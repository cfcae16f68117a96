// Stand-in for Mono.Android's Android.Widget: text views, buttons, images, layouts, tables, spinners and
// lists with their adapters, the date picker and toasts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public class TextView : View
	{
		string m_text = "";
		public TextView (Context context) : base (context) { }
		public event EventHandler<TextChangedEventArgs> TextChanged;
		public string Text {
			get => m_text;
			set { m_text = value ?? ""; TextChanged?.Invoke (this, new TextChangedEventArgs ()); }
		}
		public PaintFlags PaintFlags { get; set; }
		public GravityFlags Gravity { get; set; }
		public ITransformationMethod TransformationMethod { get; set; }
		/// <summary>
		/// This method and the ones through SetMaxWidth are ignored here, while Android applies
		/// size, appearance, colour, typeface and width limits to the drawn text.
		/// </summary>
		public void SetTextSize (ComplexUnitType unit, float size) { }
		public void SetTextAppearance (Context context, int resId) { }
		public void SetTextColor (Color color) { }
		public void SetTypeface (Typeface tf, TypefaceStyle style) { }
		public void SetMinWidth (int minPixels) { }
		public void SetMaxWidth (int maxPixels) { }
		internal override string ScreenText => TransformationMethod is PasswordTransformationMethod ? new string ('*', m_text.Length) : m_text;
	}

	public class EditText : TextView { public EditText (Context context) : base (context) { } }
	public class Button : TextView { public Button (Context context) : base (context) { } }

	public class CompoundButton : Button
	{
		bool m_checked;
		public CompoundButton (Context context) : base (context) { }
		public bool Checked {
			get => m_checked;
			set {
				m_checked = value;
				if (value && this is RadioButton && m_parent is RadioGroup group)
					foreach (RadioButton other in group.m_children.OfType<RadioButton> ().Where (b => b != this))
						other.m_checked = false;
			}
		}
		public override bool PerformClick () { Checked = this is RadioButton || !Checked; return base.PerformClick (); }
		internal override string ScreenState => m_checked ? " checked" : "";
	}

	public class RadioButton : CompoundButton { public RadioButton (Context context) : base (context) { } }
	public class CheckBox : CompoundButton { public CheckBox (Context context) : base (context) { } }

	public class ImageView : View
	{
		string m_drawable;
		public ImageView (Context context) : base (context) { }
		public void SetImageResource (int resId) { m_drawable = Context.Resources.Drawable (resId); }
		/// <summary>
		/// Alpha and bounds adjustment are ignored, while Android applies them when drawing and
		/// measuring the image.
		/// </summary>
		public void SetAlpha (int alpha) { }
		public void SetAdjustViewBounds (bool adjustViewBounds) { }
		internal override string ScreenState => m_drawable != null ? " [" + m_drawable + "]" : "";
	}

	public class ImageButton : ImageView { public ImageButton (Context context) : base (context) { } }

	public class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, float weight) : base (width, height) { Weight = weight; }
			public float Weight { get; set; }
		}
	}

	public enum LayoutRules { CenterInParent = 13 }

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			/// <summary>
			/// Rules are ignored, while Android's RelativeLayout positions the child by them.
			/// </summary>
			public void AddRule (LayoutRules verb) { }
		}
	}

	public class FrameLayout : ViewGroup { public FrameLayout (Context context) : base (context) { } }
	public class ScrollView : FrameLayout { public ScrollView (Context context) : base (context) { } }
	public class HorizontalScrollView : FrameLayout { public HorizontalScrollView (Context context) : base (context) { } }

	public class RadioGroup : LinearLayout
	{
		public RadioGroup (Context context) : base (context) { }
		public void Check (int id)
		{
			foreach (RadioButton b in m_children.OfType<RadioButton> ())
				b.Checked = b.Id == id && id != -1;
		}
	}

	public class TableLayout : LinearLayout
	{
		public TableLayout (Context context) : base (context) { }
		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
		}
	}

	public class TableRow : LinearLayout
	{
		public TableRow (Context context) : base (context) { }
		public new class LayoutParams : LinearLayout.LayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, float initWeight) : base (width, height, initWeight) { }
		}
	}

	public class DatePicker : FrameLayout
	{
		internal DateTime m_date;
		public DatePicker (Context context) : base (context) { }
		/// <summary>
		/// Setting a limit leaves the current date as it is, while Android moves it into the new
		/// range at once; 0 counts as no limit here, while to Android it is the start of 1970.
		/// </summary>
		public long MinDate { get; set; }
		public long MaxDate { get; set; }
		public bool SpinnersShown { get; set; }
		public bool CalendarViewShown { get; set; }

		// Turning the spinners: the date stays within MinDate and MaxDate (milliseconds since 1970).
		internal void Set (DateTime date)
		{
			DateTime epoch = new DateTime (1970, 1, 1);
			if (MaxDate != 0 && date > epoch.AddMilliseconds (MaxDate).Date)
				date = epoch.AddMilliseconds (MaxDate).Date;
			if (MinDate != 0 && date < epoch.AddMilliseconds (MinDate).Date)
				date = epoch.AddMilliseconds (MinDate).Date;
			m_date = date;
		}
	}

	public abstract class BaseAdapter : Java.Lang.Object
	{
		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);

		// The text a user sees for an item: the first text of the view the adapter makes for it.
		internal string ItemText (int position, ViewGroup parent) => GetView (position, null, parent)?.All ().Select (v => v.ScreenText).FirstOrDefault (t => t != null);
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
		public override Java.Lang.Object GetItem (int position) => Java.Lang.Boxed.Wrap (this[position]);
	}

	public class ArrayAdapter : BaseAdapter
	{
		readonly Context m_context;
		readonly int m_resource;
		readonly List<object> m_objects;

		public ArrayAdapter (Context context, int resource, IList objects)
		{
			m_context = context;
			m_resource = resource;
			m_objects = objects.Cast<object> ().ToList ();
		}

		public override int Count => m_objects.Count;
		public override Java.Lang.Object GetItem (int position) => Java.Lang.Boxed.Wrap (m_objects[position]);
		public override long GetItemId (int position) => position;

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			View view = convertView ?? new LayoutInflater (m_context).Inflate (m_resource, parent, false);
			TextView text = view as TextView ?? view.FindViewById<TextView> (Android.Resource.Id.Text1)
				?? throw new InvalidOperationException ("ArrayAdapter requires the resource ID to be a TextView");
			text.Text = m_objects[position]?.ToString ();
			return view;
		}
	}

	public class ArrayAdapter<T> : ArrayAdapter
	{
		public ArrayAdapter (Context context, int textViewResourceId, IList<T> objects) : base (context, textViewResourceId, objects.ToList ()) { }
	}

	public class AdapterView : ViewGroup
	{
		public AdapterView (Context context) : base (context) { }
		public virtual BaseAdapter Adapter { get; set; }

		public class ItemSelectedEventArgs : EventArgs
		{
			public ItemSelectedEventArgs (AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}

		public class ItemClickEventArgs : ItemSelectedEventArgs
		{
			public ItemClickEventArgs (AdapterView parent, View view, int position, long id) : base (parent, view, position, id) { }
		}
	}

	public class Spinner : AdapterView
	{
		int m_position = -1, m_notified = -1;
		public Spinner (Context context) : base (context) { }
		public event EventHandler<ItemSelectedEventArgs> ItemSelected;

		public override BaseAdapter Adapter {
			get => base.Adapter;
			set { base.Adapter = value; m_position = value != null && value.Count > 0 ? 0 : -1; m_notified = -1; Notify (); }
		}
		public Java.Lang.Object SelectedItem => m_position >= 0 && m_position < (Adapter?.Count ?? 0) ? Adapter.GetItem (m_position) : null;

		public void SetSelection (int position)
		{
			if (Adapter != null && position >= 0 && position < Adapter.Count) {
				m_position = position;
				Notify ();
			}
		}

		// The layout pass that follows tells the listener of a new selection, once.
		void Notify () => Context.m_device.Post (() => {
			if (m_position >= 0 && m_position != m_notified) {
				m_notified = m_position;
				// The view handed to the listener is null here, while Android passes the selected
				// item's view.
				ItemSelected?.Invoke (this, new ItemSelectedEventArgs (this, null, m_position, Adapter.GetItemId (m_position)));
			}
		});

		internal override string ScreenText => SelectedItem != null ? Adapter.ItemText (m_position, this) : null;
		internal override string ScreenState => " (" + (Adapter?.Count ?? 0) + " items)";
	}

	public class ListView : AdapterView
	{
		internal int m_choiceMode;
		readonly HashSet<int> m_checked = new HashSet<int> ();
		public ListView (Context context) : base (context) { }
		public event EventHandler<ItemClickEventArgs> ItemClick;
		public override BaseAdapter Adapter { get => base.Adapter; set { base.Adapter = value; m_checked.Clear (); } }

		public void SetItemChecked (int position, bool value)
		{
			if (m_choiceMode == 0)
				return;
			if (m_choiceMode == 1 && value)
				m_checked.Clear ();
			if (value)
				m_checked.Add (position);
			else
				m_checked.Remove (position);
		}
		public bool IsItemChecked (int position) => m_checked.Contains (position);

		// A tap on an item: it is checked as the choice mode says, then the listener is told.
		internal void Tap (int position)
		{
			if (position < 0 || position >= (Adapter?.Count ?? 0))
				throw new ArgumentException ($"the list has no item {position}");
			SetItemChecked (position, m_choiceMode != 2 || !IsItemChecked (position));
			// As with the spinner, the view is null here, while Android passes the tapped item's
			// view.
			ItemClick?.Invoke (this, new ItemClickEventArgs (this, null, position, Adapter.GetItemId (position)));
		}

		internal override void Dump (StringBuilder sb, string indent)
		{
			base.Dump (sb, indent);
			for (int i = 0; i < (Adapter?.Count ?? 0); i++)
				sb.Append (indent).Append ("  item ").Append (i).Append (": ").Append (Adapter.ItemText (i, this)).AppendLine (IsItemChecked (i) ? " checked" : "");
		}
	}

	public enum ToastLength { Short = 0, Long = 1 }

	public class Toast : Java.Lang.Object
	{
		Context m_context;
		string m_text;
		/// <summary>
		/// The duration is dropped, while Android shows the toast for a short or a long time by it.
		/// </summary>
		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast { m_context = context, m_text = text };
		/// <summary>
		/// The position is ignored, while Android places the toast by this gravity and these
		/// offsets.
		/// </summary>
		public void SetGravity (GravityFlags gravity, int xOffset, int yOffset) { }
		public void Show () => m_context.m_device.Toast (m_text);
	}
}
