using Android.App;
using Android.Support.V4.Widget;
using Android.Views;

namespace wlandroidui
{


	#region nested types

	public delegate void ActionBarDrawerChangedEventHandler (object sender, ActionBarDrawerEventArgs args);

	public class ActionBarDrawerEventArgs : System.EventArgs
	{
		public View DrawerView { get; set; }

		public float SlideOffset { get; set; }

		public int NewState { get; set; }
	}

	#endregion

}
