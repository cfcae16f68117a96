/*
 * Subclasses the support drawer toggle to expose its four drawer callbacks as C# events. Each
 * override raises its event when there are subscribers and then calls the base, so the toggle
 * still updates the action-bar icon. ActionBarDrawerEventArgs carries the values each callback
 * has.
 */
using Android.App;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;

namespace wlandroidui
{
	public class MyActionBarDrawerToggle : ActionBarDrawerToggle
	{
		public MyActionBarDrawerToggle (Activity host, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
			: base (host, drawerLayout, drawerImageRes, openDrawerContentDescRes, closeDrawerContentDescRes)
		{
		}

		public event ActionBarDrawerChangedEventHandler DrawerClosed;
		public event ActionBarDrawerChangedEventHandler DrawerOpened;
		public event ActionBarDrawerChangedEventHandler DrawerSlide;
		public event ActionBarDrawerChangedEventHandler DrawerStateChanged;

		public override void OnDrawerClosed (View drawerView)
		{
			if (DrawerClosed != null)
				DrawerClosed (this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
			base.OnDrawerClosed (drawerView);
		}

		public override void OnDrawerOpened (View drawerView)
		{
			if (DrawerOpened != null)
				DrawerOpened (this, new ActionBarDrawerEventArgs { DrawerView = drawerView });
			base.OnDrawerOpened (drawerView);
		}

		public override void OnDrawerSlide (View drawerView, float slideOffset)
		{
			if (DrawerSlide != null)
				DrawerSlide (this, new ActionBarDrawerEventArgs { DrawerView = drawerView, SlideOffset = slideOffset });
			base.OnDrawerSlide (drawerView, slideOffset);
		}

		public override void OnDrawerStateChanged (int newState)
		{
			if (DrawerStateChanged != null)
				DrawerStateChanged (this, new ActionBarDrawerEventArgs { NewState = newState });
			base.OnDrawerStateChanged (newState);
		}
	}


	#region nested types

	public delegate void ActionBarDrawerChangedEventHandler (object sender, ActionBarDrawerEventArgs args);

	/// <summary>
	/// NewState is set only by OnDrawerStateChanged and SlideOffset only by OnDrawerSlide.
	/// </summary>
	public class ActionBarDrawerEventArgs : System.EventArgs
	{
		public View DrawerView { get; set; }

		public float SlideOffset { get; set; }

		public int NewState { get; set; }
	}

	#endregion

}
