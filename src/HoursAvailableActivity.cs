/*
 * Shows a read-only table of the hours-available rules held by the application object, one row per
 * rule with its description, used value and available value; the Home button closes the screen.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Telephony;
namespace wlandroidui
{
	[Activity (Label = "Hours Available", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class HoursAvailableActivity : Activity	{

		protected override void OnCreate (Bundle bundle){
			base.OnCreate (bundle);
			Window.RequestFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.HoursAvailable);
			ActionBar.SetDisplayShowHomeEnabled (false);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			TableLayout table = FindViewById<TableLayout> (Resource.Id.HoursAvailable_table);
			// With no data loaded, the table keeps only its layout rows.
			if (((GarnebexApplication)Application).HoursAvailable != null) {
				// New rows go in from index 2, after the table's first two children; the table
				// must already hold at least two, or AddView rejects the index.
				int row = 2;
				foreach (var rule in ((GarnebexApplication)Application).HoursAvailable.Rules.Rule) {
					TableRow.LayoutParams param = new TableRow.LayoutParams (TableLayout.LayoutParams.MatchParent, TableLayout.LayoutParams.MatchParent);
					// The same params with weight 1 are shared by all three cells, so each column
					// takes an equal third of the row.
					param.Weight = 1;
					TableRow tr = new TableRow (this);
					TextView txt1 = new TextView (this);
					txt1.Text = rule.Desc;
					txt1.LayoutParameters = param;
					txt1.SetTextAppearance (this, Android.Resource.Style.TextAppearanceMedium);
					txt1.Gravity = GravityFlags.CenterHorizontal;
					tr.AddView (txt1, 0);
					TextView txt2 = new TextView (this);
					txt2.Text = rule.Used;
					txt2.LayoutParameters = param;
					txt2.SetTextAppearance (this, Android.Resource.Style.TextAppearanceMedium);
					txt2.Gravity = GravityFlags.CenterHorizontal;
					tr.AddView (txt2, 1);
					TextView txt3 = new TextView (this);
					txt3.Text = "" + rule.Available;
					txt3.LayoutParameters = param;
					txt3.SetTextAppearance (this, Android.Resource.Style.TextAppearanceMedium);
					txt3.Gravity = GravityFlags.CenterHorizontal;
					tr.AddView (txt3, 2);
					table.AddView (tr, row++);
				}
			}
		}

		public override bool OnOptionsItemSelected (IMenuItem item) {
			switch (item.ItemId) {
			case Android.Resource.Id.Home:
				Finish ();
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}
	}

}
