/*
 * Launcher screen that allows entry only when the core processor package is installed and GPS is
 * switched on. Each resume rechecks the GPS provider and either prompts for the location settings
 * or starts GPSService; the Login button starts the service again and opens LoginActivity.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Widget;
using Android.Locations;

namespace wlandroidui
{
	[Activity (Label = "Garnebex Wireless Logbook", MainLauncher = true, Icon = "@drawable/icon",  Theme = "@android:style/Theme.NoTitleBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class MainActivity : Activity
	{
		bool m_gpsServiceStart = false;

		protected override void OnCreate (Bundle bundle) {
			base.OnCreate (bundle);
			SetContentView (Resource.Layout.Main);

			Button btnDetail = FindViewById<Button> (Resource.Id.Main_btnDetails);

			btnDetail.Click += (o, e) => {
				Intent nextActivity = new Intent (this, typeof(YourDetailsActivity));
				StartActivity (nextActivity);
			};
			// Hidden, so the details screen cannot be reached from here.
			btnDetail.Visibility = Android.Views.ViewStates.Invisible;

			Button btnLogin = FindViewById<Button> (Resource.Id.Main_btnLogin);
			btnLogin.Click += (o, e) => {
				bool hasCore = false;
				try
				{
					// GetPackageInfo throws when the package is absent, and the catch turns that
					// into hasCore = false.
					this.PackageManager.GetPackageInfo("com.Garnebex.hos.coreprocessor", PackageInfoFlags.Activities);
					hasCore = true;
				}
				catch
				{
					hasCore = false;;
				}

				if(hasCore == false){
					Toast.MakeText(this, "This app requires Garnebex Core Processor. Please download it.", ToastLength.Long).Show();
					return;
				}
				//start gps-location service
				StartService (new Intent (this, typeof(GPSService)) );

				Intent nextActivity = new Intent (this, typeof(LoginActivity));
				StartActivity (nextActivity);
			};

		}


		/// <summary>
		/// Returning from the settings screen resumes this activity, so the check runs again after
		/// the user changes the setting.
		/// </summary>
		protected override void OnResume() {
			base.OnResume();
			LocationManager locationManager = (LocationManager)GetSystemService(LocationService); 
			if ( !locationManager.IsProviderEnabled( LocationManager.GpsProvider ) ) { 
				new AlertDialog.Builder(this)
					.SetTitle("Warning")
					.SetMessage("Please turn on the location service. Or press Cancel to exit.")
					.SetPositiveButton(Android.Resource.String.Ok, (o, e) => {
						Intent intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);  
						StartActivity( intent );	
					})
					.SetNegativeButton(Android.Resource.String.Cancel, (o, e) => {
						Finish();
					})
					.Create().Show();
			} else {
				// Starting an already running GPSService only repeats OnStartCommand, whose setup
				// runs once.
				StartService (new Intent (this, typeof(GPSService)) );
			}
		}
	}
}
