/*
 * Shows the About layout in portrait, with an up arrow and no app icon in the action bar; tapping
 * the arrow finishes the activity and returns to the screen that started it.
 */
using Android.OS;
using Android.App;
using Android.Views;
using Android.Content.PM;

namespace wlandroidui
{
	[Activity (Label = "About", ScreenOrientation = ScreenOrientation.Portrait)]
	public class AboutActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.About);

			ActionBar.SetDisplayShowHomeEnabled (false);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{
			case Android.Resource.Id.Home:
				this.Finish ();
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}
	}
}
