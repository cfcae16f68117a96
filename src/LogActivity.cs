/*
 * Runs the main logbook screen. It reads the user ID, password and channel from the starting
 * intent, builds a navigation drawer, wires buttons that open other activities, and tracks
 * location through a fine-accuracy provider. Data arrives asynchronously: OnCreate and OnResume
 * send XML event strings to a separate core-processor service through intents, and the nested
 * LogReceiver handles the broadcasts that come back. It deserializes their XML and updates views,
 * this activity's fields and the shared application object. The receiver lives from OnCreate to
 * OnDestroy and location updates run from OnResume to OnPause, while fields filled by the receiver
 * are later passed on as intent extras.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Android.Util;
using Android.Support.V4.Widget;
using Android.Runtime;
using Java.Util;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using Android.Graphics;
using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "Wireless Logbook", ScreenOrientation = ScreenOrientation.Landscape)]			
	public class LogActivity : Activity, ILocationListener
	{
		/// <summary>
		/// Taken from the intent in OnCreate, escaped into the XML requests in OnResume, forwarded
		/// to GridActivity, and compared with the user ID of each available-hours reply.
		/// </summary>
		private string m_userID;
		private string m_password;
		private LogReceiver m_receiver;
		/// <summary>
		/// Set on the first location fix so the "GPS is ready" toast appears only once per activity
		/// instance.
		/// </summary>
		private bool isGPSReady = false;
		/// <summary>
		/// These four user details are filled only when a user-info broadcast arrives; until then
		/// they are null and are passed to GridActivity as null extras.
		/// </summary>
		private string m_userName;
		private string m_homeTerminal;
		private string m_branch;
		private string m_address;

		private DrawerLayout _drawer;
		private MyActionBarDrawerToggle _drawerToggle;
		private ListView _drawerList;
		private string _drawerTitle;
		private string _title;
		/// <summary>
		/// Drawer item labels loaded from the values string-array resource.
		/// </summary>
		private string[] _settingStrings;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Window features must be requested before SetContentView.
			this.RequestWindowFeature(WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.MainLogbook);

			m_userID = Intent.GetStringExtra ("garnebex.userId");
			m_password = Intent.GetStringExtra ("garnebex.password");
			// Falls back to -1 when the extra is absent.
			m_channel = Intent.GetIntExtra ("garnebex.channel", -1);

			// Both titles start as the activity label; the user-info handler later replaces them
			// with the user's name.
			_title = _drawerTitle = Title;
			_settingStrings = Resources.GetStringArray (Resource.Array.values);

			_drawer = FindViewById<DrawerLayout> (Resource.Id.drawer_layout);
			_drawerList = FindViewById<ListView> (Resource.Id.left_drawer);

			_drawer.SetDrawerShadow (Resource.Drawable.drawer_shadow, (int)GravityFlags.Start);

			// Set the adapter for the list view
			_drawerList.Adapter = new ArrayAdapter<String> (this, Resource.Layout.DrawerListItem, _settingStrings);
			// Set the list's click listener
			_drawerList.ItemClick += (sender, args) => SelectItem (args.Position);

			ActionBar.SetDisplayHomeAsUpEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);

			// The toggle links the drawer to the action-bar home icon, which shows ic_drawer in
			// place of the Up caret.
			_drawerToggle = new MyActionBarDrawerToggle (this,	//Host activity
				_drawer,			//DrawerLayout object
				Resource.Drawable.ic_drawer,	//nav drawer image to replace 'Up' caret
				Resource.String.drawer_open,	// "open drawer" discription for accesibility
				Resource.String.drawer_close	// "close drawer" discription for accesibility
			               );

			_drawerToggle.DrawerClosed += delegate {
			};


			_drawerToggle.DrawerOpened += delegate {
			};

			// Drawer callbacks go through the toggle so its icon follows the drawer; the toggle
			// raises its own events and then runs the base behaviour.
			_drawer.SetDrawerListener (_drawerToggle);

			ImageButton logBookViewbtn = FindViewById<ImageButton> (Resource.Id.logViewButton);

			logBookViewbtn.Click += delegate {
				Intent intent = new Intent(this, typeof(HoursAvailableActivity));
				StartActivity(intent);
			};

			ImageButton editTripInfoBtn = FindViewById<ImageButton> (Resource.Id.editTripInfo);

			editTripInfoBtn.Click += delegate {
				Intent intent = new Intent(this, typeof(EditTripInfoActivity));
				StartActivity(intent);
			};

			RadioButton offDutyBtn = FindViewById<RadioButton> (Resource.Id.offDutyBtn);
			RadioButton onDutyBtn = FindViewById<RadioButton> (Resource.Id.onDutyBtn);
			RadioButton drivingBtn = FindViewById<RadioButton> (Resource.Id.drivingBtn);
			RadioButton sleepingBtn = FindViewById<RadioButton> (Resource.Id.sleepingBtn);

			// All four radio buttons share one handler, which tells them apart by their Text.
			offDutyBtn.Click += RadioButtonClick;
			onDutyBtn.Click += RadioButtonClick;
			drivingBtn.Click += RadioButtonClick;
			sleepingBtn.Click += RadioButtonClick;

			// The provider must be chosen here because OnResume uses _locationProvider to request
			// updates.
			InitializeLocationManager ();

			// The receiver is registered before any request below is sent, so their replies can be
			// handled; NotExported keeps broadcasts from other apps from reaching it.
			m_receiver = new LogReceiver ();
			IntentFilter filter = new IntentFilter ();
			filter.AddAction ("GARNEBEX_GRID_AVAILABLEHOURS");
			filter.AddAction ("GARNEBEX_USERINFO_USERINFO");
			filter.AddAction ("GARNEBEX_TRIPINFO");
			filter.AddAction ("GARNEBEX_GRID_ALLLOG");
			filter.AddAction ("GARNEBEX_EDITTRIP_ALLEQUIPMENTS");
			this.RegisterReceiver (m_receiver, filter, ReceiverFlags.NotExported);

			// The user-info reply arrives as the GARNEBEX_USERINFO_USERINFO broadcast.
			var cmd = new CoreProcessCommand (this) { Channel = m_channel, UserID = m_userID, Password = m_password, EventID=CoreProcessorEventID.Task_GetCurrentUserInfo };
			cmd.Send ();

			{
				// Unlike the other requests, this one takes the channel and credentials from the
				// application object. SecurityElement.Escape turns characters such as quotes and
				// ampersands into entities so they cannot break the attribute values.
				string formatStr = "<Event Id=\"104\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\"/>";
				string inputStr = string.Format(formatStr, ((GarnebexApplication)Application).Channel,
					System.Security.SecurityElement.Escape(((GarnebexApplication)Application).UserID),
					System.Security.SecurityElement.Escape(((GarnebexApplication)Application).Password));
				Intent intent = new Intent("com.garnebex.logbook.CoreprocessorService");
				intent.SetPackage(Common.m_pkgCoreProcessor);
				intent.PutExtra("extra",inputStr);
				StartService(intent);

				// Shows hours cached from an earlier reply at once; a fresh value comes later
				// through the available-hours broadcast.
				if (((GarnebexApplication)Application).HoursAvailable != null) {
					TextView hoursAvailableTextView = FindViewById<TextView> (Resource.Id.hoursavailable);
					hoursAvailableTextView.Text = ((GarnebexApplication)Application).HoursAvailable.Summary.Driving.Available;
				}
			}


			// A null bundle means a first creation, not a restore; selecting item 0 checks it and
			// closes the drawer.
			if (bundle == null)
			{
				SelectItem(0);
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// An empty provider means none was found, so no updates are requested; zero minimum
			// time and distance ask for every change.
			if (!string.IsNullOrEmpty (_locationProvider))
				_locationManager.RequestLocationUpdates(_locationProvider, 0, 0, this);
			// Placeholders are out of order: {0} is the channel, {1} today's date as yyyy/MM/dd,
			// {2} the user ID and {3} the password.
			String queryTripInfo = " <Event Id=\"600\" Tag=\"2\" Channel=\"{0}\"  "
					+ "UserId=\"{2}\" Password=\"{3}\">  <LogDate>{1}</LogDate></Event>";

			string tripInfoCommand = string.Format (queryTripInfo, m_channel,
				             System.DateTime.Now.ToString ("yyyy/MM/dd"),
				             System.Security.SecurityElement.Escape (m_userID),
				             System.Security.SecurityElement.Escape (m_password));

			var intent = new Intent ("com.garnebex.logbook.CoreprocessorService");
			intent.SetPackage (Common.m_pkgCoreProcessor);
			intent.PutExtra ("extra", tripInfoCommand);
			StartService (intent);

			// Uses the same placeholder layout with a different event Id; both requests are
			// re-sent on every resume so the screen refreshes whenever it returns.
			string eventStr = "<Event Id=\"204\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\">" +
			                  " <LogDate>{1}</LogDate></Event>";
			string resultStr = string.Format (eventStr, m_channel, System.DateTime.Now.ToString ("yyyy/MM/dd"),
				System.Security.SecurityElement.Escape (m_userID), System.Security.SecurityElement.Escape (m_password));
			var logIntent = new Intent ("com.garnebex.logbook.CoreprocessorService");
			logIntent.SetPackage (Common.m_pkgCoreProcessor);
			logIntent.PutExtra ("extra", resultStr);
			StartService (logIntent);
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			// Pairs with the request in OnResume and runs even when no provider was requested.
			_locationManager.RemoveUpdates(this);
		}

		protected override void OnDestroy ()
		{
			// The receiver is unregistered before base teardown.
			UnregisterReceiver (m_receiver);
			base.OnDestroy ();
		}

		/// <summary>
		/// Back is intercepted with a confirmation dialog; only OK leaves, Cancel just closes the
		/// dialog.
		/// </summary>
		public override void OnBackPressed ()
		{
			new AlertDialog.Builder (this).SetTitle ("Warning").SetMessage ("Are you sure to quit this application?")
				.SetPositiveButton (Android.Resource.String.Ok, (o, e) => {
					Exit ();
				}).SetNegativeButton (Android.Resource.String.Cancel, (o, e) => {
				}).Create (). Show ();
		}

		/// <summary>
		/// Runs the default back handling, which ends the activity.
		/// </summary>
		void Exit ()
		{
			base.OnBackPressed ();
		}

		/// <summary>
		/// Only marks the item as checked and closes the drawer; no content is switched.
		/// </summary>
		void SelectItem (int position)
		{
			_drawerList.SetItemChecked (position, true);
			_drawer.CloseDrawer (_drawerList);
		}

		/// <summary>
		/// SyncState runs after instance state is restored so the icon matches the drawer's open or
		/// closed state.
		/// </summary>
		protected override void OnPostCreate (Bundle savedInstanceState)
		{
			base.OnPostCreate (savedInstanceState);

			//sync the toggle state after onRestoreInstanceState has occurred.
			_drawerToggle.SyncState ();

		}

		public override void OnConfigurationChanged (Configuration newConfig)
		{
			base.OnConfigurationChanged (newConfig);
			_drawerToggle.OnConfigurationChanged (newConfig);
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate (Resource.Menu.LogMenu, menu);
			return base.OnCreateOptionsMenu (menu);
		}

		/// <summary>
		/// The app icon opens UserInfoActivity instead of toggling the drawer. editDuty forwards
		/// the credentials, channel and the user details, which may still be null.
		/// </summary>
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{

			case Android.Resource.Id.Home:
				var intent = new Intent (this, typeof(UserInfoActivity));
				StartActivity (intent);
				return true;
			case Resource.Id.editDuty:
				var gridIntent = new Intent (this, typeof(GridActivity));
				gridIntent.PutExtra ("garnebex.userId", m_userID);
				gridIntent.PutExtra ("garnebex.password", m_password);
				gridIntent.PutExtra ("garnebex.channel", m_channel);
				gridIntent.PutExtra ("garnebex.userName", m_userName);
				gridIntent.PutExtra ("garnebex.branch", m_branch);
				gridIntent.PutExtra ("garnebex.homeTerminal", m_homeTerminal);
				gridIntent.PutExtra ("garnebex.address", m_address);
				StartActivity (gridIntent);
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}

		#region radiobuttonscallactivity
		/// <summary>
		/// The duty state is passed as the button's display text. The odometer is the last value
		/// set by the all-log handler, or 0.0 before one arrives. The GPS extras, including the
		/// hasGPSLocation flag, are added only once a fix exists.
		/// </summary>
		void RadioButtonClick (object sender, EventArgs e)
		{
			var radioButton = (RadioButton)sender;
			var intent = new Intent (this, typeof(EditDutyActivity));

			intent.PutExtra ("garnebex.currentState", radioButton.Text);
			intent.PutExtra ("garnebex.currentOdometer", m_odometer);
			if (_currentLocation != null) {
				intent.PutExtra ("garnebex.hasGPSLocation", true);
				intent.PutExtra ("garnebex.currentLat", _currentLocation.Latitude);
				intent.PutExtra ("garnebex.currentLong", _currentLocation.Longitude);
			}

			StartActivity (intent);
		}
		#endregion


		List<string> todayStates = new List<string>();
		/// <summary>
		/// Replaced in OnCreate by the intent extra.
		/// </summary>
		int m_channel = -1;

		#region EventHandlers
		/// <summary>
		/// Maps an Event root with Id, Tag and Response attributes and repeated Job elements; the
		/// trip-info handler deserializes into it.
		/// </summary>
		[System.Serializable]
		[System.Xml.Serialization.XmlRootAttribute("Event")]
		public class Event
		{


			public Event()
			{


			}

			[XmlAttribute("Id")]
			public int Id { get; set; }

			[XmlAttribute("Tag")]
			public int Tag { get; set; }

			[XmlAttribute("Response")]
			public string Response { get; set; }

			private Job[] jobs;

			[XmlElement("Job")]
			public Job[] Jobs
			{
				get { return this.jobs; }
				set { this.jobs = value; }
			}

		}

		/// <summary>
		/// Shares the Event root name but holds a single LogEntry element.
		/// </summary>
		[System.Serializable]
		[System.Xml.Serialization.XmlRootAttribute("Event")]
		public class CurrentLogEntryEvent
		{

			public CurrentLogEntryEvent()
			{


			}
			[XmlElement("LogEntry")]
			public LogEntry LogEntry { get; set; }
		}
		#endregion

		/// <summary>
		/// Dispatches on the intent action; each branch reads one string extra holding XML and
		/// deserializes it with XmlSerializer. The context is cast to LogActivity because the
		/// receiver is registered on that activity.
		/// </summary>
		private class LogReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{
				if (intent.Action == "GARNEBEX_GRID_ALLLOG") {
					string allLogBookEventStr = intent
						.GetStringExtra ("garnebex.grid_alllogs");
					XmlSerializer serializer = new XmlSerializer (typeof(LogEvent));
					LogEvent logEvent = (LogEvent)serializer.Deserialize (new StringReader (allLogBookEventStr));

					// With no entries nothing changes. The first entry's date must be today,
					// compared as short-date strings so the time of day is ignored; the last entry
					// becomes the current log.
					if (logEvent.LogEntries == null) return;
					DateTime dateTime = DateTime.Parse(logEvent.LogEntries [0].Time);
					if (dateTime.ToShortDateString () != System.DateTime.Today.ToShortDateString ())
						return;
					int count = logEvent.LogEntries.Length;
					((GarnebexApplication)((LogActivity)context).Application).CurrentLog = logEvent.LogEntries [count - 1];
					((LogActivity)context).currentState = ((GarnebexApplication)(((LogActivity)context).Application)).CurrentLog.UserState.Value;
					((LogActivity)context).m_odometer = ((GarnebexApplication)(((LogActivity)context).Application)).CurrentLog.Odometer.Value;	

					// States are matched as exact strings; any other value leaves the radio group
					// as it was.
					RadioGroup radioGroup = ((LogActivity)context).FindViewById<RadioGroup>(Resource.Id.statusRadioGroup);
					if(((LogActivity)context).currentState == "OffDuty"){
						radioGroup.Check(Resource.Id.offDutyBtn);
					} else if(((LogActivity)context).currentState == "OnDuty"){
						radioGroup.Check(Resource.Id.onDutyBtn);
					} else if(((LogActivity)context).currentState == "Driving"){
						radioGroup.Check(Resource.Id.drivingBtn);
					} else if(((LogActivity)context).currentState == "Sleeping"){
						radioGroup.Check(Resource.Id.sleepingBtn);
					}

				} else if (intent.Action == "GARNEBEX_GRID_AVAILABLEHOURS") {
					string stringExtra = intent
				.GetStringExtra ("garnebex.hoursAvailableEvent");
					XmlSerializer serializer = new XmlSerializer (typeof(HoursAvailableEvent));
					HoursAvailableEvent hoursAvailableEvent = (HoursAvailableEvent)serializer
						.Deserialize (new StringReader (stringExtra));
					// Replies for any user other than this activity's m_userID are ignored.
					if (hoursAvailableEvent.UserId !=
						((LogActivity)context).m_userID)
						return;
					TextView hoursAvailableTextView = ((LogActivity)context).FindViewById<TextView> (Resource.Id.hoursavailable);
					hoursAvailableTextView.Text = hoursAvailableEvent.Summary.Driving.Available;

					((GarnebexApplication)(((LogActivity)context).Application)).HoursAvailable = hoursAvailableEvent;
				} else if (intent.Action == "GARNEBEX_USERINFO_USERINFO") {
					// With "{0}" the title is just the user's name.
					string format = "{0}";
					
					string userInfoStr = intent
						.GetStringExtra ("garnebex.userInfo");
					XmlSerializer serializer = new XmlSerializer (typeof(CurrentUserInfoEvent));
					CurrentUserInfoEvent userInfo = (CurrentUserInfoEvent)serializer.Deserialize (new StringReader (userInfoStr));
					((GarnebexApplication)(((LogActivity)context).Application)).UserInfo = userInfo;
					((LogActivity)context).m_userName = userInfo.Name;
					((LogActivity)context).m_branch = userInfo.Branch;
					((LogActivity)context).m_homeTerminal = userInfo.HomeTerminal;
					((LogActivity)context).m_address = userInfo.Address;
					((LogActivity)context).Title = string.Format (format, userInfo.Name);
					((LogActivity)context)._title = ((LogActivity)context)._drawerTitle = ((LogActivity)context).Title;
				} else if (intent.Action == "GARNEBEX_EDITTRIP_ALLEQUIPMENTS") {
					string allEquipmentStr = intent
						.GetStringExtra ("garnebex.edittrip_allequipments");
					// Cached on the application so the trip-info handler can look up equipment
					// descriptions.
					XmlSerializer serializer = new XmlSerializer (typeof(QueryEquipmentListEvent));
					QueryEquipmentListEvent allEquipment = (QueryEquipmentListEvent)serializer.Deserialize (new StringReader (allEquipmentStr));
					((GarnebexApplication)(((LogActivity)context).Application)).AllEquipment = allEquipment;

				}				
				else if (intent.Action == "GARNEBEX_TRIPINFO") {
					string stringResult = intent.GetStringExtra ("garnebex.tripinfo");
					XmlSerializer serializer = new XmlSerializer (typeof(Event));
					Event @event = (Event)serializer.Deserialize (new StringReader (stringResult));
						
					((LogActivity)context).FindViewById<TextView> (Resource.Id.tripRefId).Text = "";
					((LogActivity)context).FindViewById<TextView> (Resource.Id.coDrivers).Text = "";
					((LogActivity)context).FindViewById<TextView> (Resource.Id.trailers).Text = "";

					if (@event.Jobs != null) {
							
						// Defaults to the last job. If LatestJobRef is set, the loop does not
						// break, so the last job with that RefId wins. With jobs A, B, C and
						// LatestJobRef B it picks B; with no match it keeps C.
						var currentJob = @event.Jobs [@event.Jobs.Length - 1];
						string id = ((GarnebexApplication)((LogActivity)context).Application).LatestJobRef;
						if(id != null){
							foreach(var currentItem in @event.Jobs){
								if(currentItem.RefId == id){
									currentJob = currentItem;
								}
							}
						}

						((LogActivity)context).FindViewById<TextView> (Resource.Id.tripRefId).Text = currentJob.RefId;
						((LogActivity)context).FindViewById<TextView> (Resource.Id.coDrivers).Text = currentJob.CoDriver ;
						// Each job equipment Id is matched against the cached AllEquipment list,
						// and each match appends "Type:Desc; ". Two matches give "T1:D1; T2:D2; ".
						var eqXml = currentJob.EquipmentList.Equipment;
						string eqDescriptions = "";
						foreach(var currentEq in eqXml){
							foreach(var equip in ((GarnebexApplication)((LogActivity)context).Application).AllEquipment.Equipment){
								if(currentEq.Id == equip.Id){
									eqDescriptions += equip.Type + ":" + equip.Desc + "; ";
								}
							}
						}
						((LogActivity)context).FindViewById<TextView> (Resource.Id.trailers).Text =eqDescriptions;
					}
				} 
			}
		}

		/// <summary>
		/// Set by the all-log handler and read only there to pick the radio button.
		/// </summary>
		string currentState;
		double m_odometer = 0.0;

		#region LocationProvider

		/// <summary>
		/// Latest fix; null until the first OnLocationChanged.
		/// </summary>
		Location _currentLocation;
		LocationManager _locationManager;

		string _locationProvider;

		public void OnLocationChanged(Location location)
		{
			if (!isGPSReady) {
				isGPSReady = true;
				Toast.MakeText (this, "GPS is ready.", ToastLength.Short).Show ();
			}
			_currentLocation = location;
		}


		/// <summary>
		/// The other listener callbacks do nothing.
		/// </summary>
		public void OnProviderDisabled(string provider) { }
		public void OnProviderEnabled(string provider) { }
		public void OnStatusChanged(string provider, Availability status, Bundle extras) { }
		#endregion



		/// <summary>
		/// GetProviders with true returns only enabled providers that meet fine accuracy, and the
		/// first one is used. If none is found the empty string tells OnResume to skip updates.
		/// </summary>
		private void InitializeLocationManager()
		{
			_locationManager = (LocationManager)GetSystemService(LocationService);
			Criteria criteria = new Criteria
			{
				Accuracy = Accuracy.Fine
			};
			IList<string> acceptableLocationProviders = _locationManager.GetProviders(criteria, true);

			if (acceptableLocationProviders.Any())
			{
				_locationProvider = acceptableLocationProviders.First();
			}
			else
			{
				_locationProvider = string.Empty;
			}
		}


	}
}
