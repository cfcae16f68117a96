/*
 * Reports the device position to the core processor. Each start request runs a one-time setup that
 * picks a location provider and subscribes this service as the listener. Every location callback
 * becomes an event 400 XML string, which is sent as the "extra" of an intent to the core processor
 * service. The channel is read from the application object at each fix.
 */
using System;
using System.Globalization;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Locations;
using Garnebex;

namespace wlandroidui
{
	[Service]

	class GPSService : Service, ILocationListener
	{
#region ILocationListener implementation
		public void OnLocationChanged (Location location)
		{
            string strEvent = "<Event Id=\"400\" Tag=\"1\" Channel=\"{0}\">    <Latitude>{1}</Latitude>    <Longitude>{2}</Longitude>    <Street></Street>    <City></City>    <State></State>    <Date>{3}</Date>  </Event>";
            // Invariant culture keeps the decimal point as '.', so a latitude of 43.65 is never
            // written as 43,65; the date is local time.
            string command = string.Format(CultureInfo.InvariantCulture, strEvent, ((GarnebexApplication)Application).Channel, location.Latitude, location.Longitude, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));

			Intent serv = new Intent ("com.garnebex.logbook.CoreprocessorService");
			serv.SetPackage (Common.m_pkgCoreProcessor);
			serv.PutExtra ("extra", command);
			StartService (serv);
		}

		public void OnProviderDisabled (string provider)
		{
		}

		public void OnProviderEnabled (string provider)
		{
		}

		public void OnStatusChanged (string provider, Availability status, Bundle extras)
		{
		}
		#endregion

		public override StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId) {
			startGPSUpdate ();
			// Sticky asks the system to recreate the service after it is killed, which calls
			// OnStartCommand and so startGPSUpdate again.
			return StartCommandResult.Sticky;
		}

		public override void OnDestroy () {
			base.OnDestroy ();
			m_locationManager.RemoveUpdates (this);
		}

		string m_locationProvider;

		LocationManager m_locationManager= null;

		private void startGPSUpdate(){
			// Repeated StartService calls reach here each time; the null check lets only the first
			// one register for updates.
			if (m_locationManager == null) {
				m_locationManager = (LocationManager)GetSystemService (LocationService);
				if (m_locationManager.IsProviderEnabled (LocationManager.NetworkProvider)) {
					m_locationProvider = LocationManager.NetworkProvider;
				}
				else
				{
					m_locationProvider = LocationManager.GpsProvider;
				}

				if (m_locationProvider != null)
				{
					// Asks for at most one update every 30 000 ms, with no minimum distance.
					m_locationManager.RequestLocationUpdates (m_locationProvider, 30*1000, 0, this);
				} else {
					Log.Info("Garnebex.GPSService", "No location providers available");
				}
			}
		}

		public override Android.OS.IBinder OnBind (Intent intent){
			return null;
		}
	}
}
