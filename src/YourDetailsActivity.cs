/*
 * Shows the YourDetails layout under an action bar that displays the logo, home and title, with no
 * further logic.
 */
using Android.App;
using Android.OS;

namespace wlandroidui
{
	[Activity (Label = "YourDetails")]			
	public class YourDetailsActivity : Activity
	{
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.YourDetails);

			ActionBar.DisplayOptions = ActionBarDisplayOptions.UseLogo | ActionBarDisplayOptions.ShowHome | ActionBarDisplayOptions.ShowTitle;
		}
	}
}
