/*
 * Records a duty status change, or edits only the note of an existing log entry, and sends the
 * result to the core processor as a hand-built XML event string. OnCreate reads the status,
 * odometer and mode from intent extras, fills the form, and may ask for the current location and
 * the stop-action list. The answers arrive as broadcasts to the nested receiver, which is
 * registered only between OnResume and OnPause. The stop-action list is cached on the application
 * object, so later visits skip that request. Saving either sends the command directly or hands it
 * on to the inspection screen when a new DVIR is pending.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using System.Xml.Linq;
using System.IO;
using System.Security;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;

using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "Duty Status", ScreenOrientation = ScreenOrientation.Portrait)]
	public class EditDutyActivity : Activity
	{
		/// <summary>
		/// The receiver and filter are built once in OnCreate and registered again on each resume.
		/// </summary>
		private EditDutyReceiver m_receiver;
		private IntentFilter m_intentFilter;
		/// <summary>
		/// Protocol state string, one of the Common duty values, not the localized text shown on
		/// screen.
		/// </summary>
		private string m_state;
		/// <summary>
		/// Non-null means remarks-edit mode, where only the note of this entry is saved.
		/// </summary>
		private string m_logEntryID;
		private bool m_isNewDVIR;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.EditDuty);

			ActionBar.SetDisplayShowHomeEnabled (false);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			GarnebexApplication app = (GarnebexApplication)Application;
			m_isNewDVIR = Intent.GetBooleanExtra (Common.m_keyIsNewDVIR, false);
			m_logEntryID = Intent.GetStringExtra (Common.m_keyLogEntryID);

			// The state comes as the radio's text; an inspection is on duty time
			string stateText = Intent.GetStringExtra (Common.m_keyCurrentState) ?? GetString (Resource.String.s_onduty);
			// Compares the localized label with each resource string. Any other text becomes
			// OnDuty, and so does a missing extra, because the s_onduty default falls through to
			// the else branch.
			if (stateText == GetString (Resource.String.s_offduty)) {
				m_state = Common.m_strOffDuty;
			} else if (stateText == GetString (Resource.String.s_driving)) {
				m_state = Common.m_strDriving;
			} else if (stateText == GetString (Resource.String.s_sleeping)) {
				m_state = Common.m_strSleeping;
			} else {
				m_state = Common.m_strOnDuty;
			}
			FindViewById<TextView> (Resource.Id.editDuty_state).Text = stateText;

			// Odometer prefill: the intent's value wins; without it, today's latest logged
			// odometer is used; with no latest log or no odometer, 0. For example, no extra and a
			// latest log at 84210.5 shows 84210.5.
			double lastOdometer = (app.TodayLatestLog != null && app.TodayLatestLog.Odometer != null) ? app.TodayLatestLog.Odometer.Value : 0;
			FindViewById<EditText> (Resource.Id.editDuty_odometer).Text = Intent.GetDoubleExtra (Common.m_keyCurrentOdometer, lastOdometer).ToString ();
			FindViewById<Button> (Resource.Id.editDuty_btnSave).Click += SaveClick;

			// The filter is set up before the early return below, so OnResume can register the
			// receiver in both modes.
			m_receiver = new EditDutyReceiver ();
			m_intentFilter = new IntentFilter ();
			m_intentFilter.AddAction ("GARNEBEX_EDITDUTY_SETLOGENTRY");
			m_intentFilter.AddAction ("GARNEBEX_EDITLOGENTRY");
			m_intentFilter.AddAction ("GARNEBEX_EDITSTATE_ALLSTOPS");
			m_intentFilter.AddAction ("GARNEBEX_LOCATIONS");

			if (m_logEntryID != null) {
				// From Remarks only the note of that entry can be changed
				FindViewById<EditText> (Resource.Id.editDuty_note).Text = Intent.GetStringExtra (Common.m_keyLogEntryNote);
				FindViewById<EditText> (Resource.Id.editDuty_odometer).Enabled = false;
				FindViewById<EditText> (Resource.Id.editDuty_city).Enabled = false;
				FindViewById<EditText> (Resource.Id.editDuty_stateProvince).Enabled = false;
				FindViewById<Spinner> (Resource.Id.editDuty_stopAction).Enabled = false;
				// Returning here skips the location request and the stop-action fetch, so the
				// disabled spinner stays empty.
				return;
			}

			if (Intent.GetBooleanExtra ("garnebex.hasGPSLocation", false)) {
				// Coordinates are written with the invariant culture so the XML always uses a dot
				// as decimal separator, whatever the device locale. The reply comes back as the
				// locations broadcast and fills city and state.
				CoreProcessCommand.Send (this, EventHeader ((int)ActivityID.RSP_LOCATIONS) + "<Latitude>" + Intent.GetDoubleExtra ("garnebex.currentLat", 0).ToString (CultureInfo.InvariantCulture) + "</Latitude><Longitude>" + Intent.GetDoubleExtra ("garnebex.currentLong", 0).ToString (CultureInfo.InvariantCulture) + "</Longitude></Event>");
			}

			// Stop actions are requested only when none are cached; the receiver stores the reply
			// on the application object.
			if (app.AllStopActions == null) {
				new CoreProcessCommand (this) { Channel = app.Channel, UserID = app.UserID, Password = app.Password, EventID = (int)ActivityID.REQ_GRID_EDITSTATE_ALLSTOPS }.Send ();
			} else {
				FillStopActions ();
			}
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{
			// The up arrow finishes this screen without saving.
			case Android.Resource.Id.Home:
				this.Finish ();
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			// Paired with OnResume, so the receiver is registered only while the activity is in
			// the foreground, and replies that arrive while it is paused are not handled here.
			this.UnregisterReceiver (m_receiver);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			// NotExported keeps broadcasts from other apps away from this receiver.
			this.RegisterReceiver (m_receiver, m_intentFilter, ReceiverFlags.NotExported);
		}

		/// <summary>
		/// Lists the descriptions in the order the server sent them; a null StopActions array gives
		/// an empty spinner.
		/// </summary>
		void FillStopActions ()
		{
			List<string> descs = new List<string> ();
			StopAction[] stopActions = ((GarnebexApplication)Application).AllStopActions.StopActions;
			if (stopActions != null) {
				foreach (StopAction stopAction in stopActions) {
					descs.Add (stopAction.Desc);
				}
			}
			FindViewById<Spinner> (Resource.Id.editDuty_stopAction).Adapter = new ArrayAdapter (this, Android.Resource.Layout.SimpleSpinnerItem, descs);
		}

		/// <summary>
		/// Maps the selected description back to its Id by text, and takes the first match if
		/// descriptions repeat. With nothing selected or no cached list it returns an empty string,
		/// which is sent as an empty StopAction element.
		/// </summary>
		string GetStopActionId ()
		{
			Spinner spinner = FindViewById<Spinner> (Resource.Id.editDuty_stopAction);
			QueryStopActionsEvent allStops = ((GarnebexApplication)Application).AllStopActions;
			if (spinner.SelectedItem != null && allStops != null && allStops.StopActions != null) {
				foreach (StopAction stopAction in allStops.StopActions) {
					if (stopAction.Desc == spinner.SelectedItem.ToString ()) {
						return stopAction.Id;
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Opens an Event element with the event id, Tag 2 and the login held by the application
		/// object. User and password are entity-escaped so that characters such as &amp; or &lt;
		/// cannot break the XML. Callers append the child elements and the closing tag.
		/// </summary>
		string EventHeader (int id)
		{
			GarnebexApplication app = (GarnebexApplication)Application;
			return String.Format ("<Event Id=\"{0}\" Tag=\"2\" Channel=\"{1}\" UserId=\"{2}\" Password=\"{3}\">", id, app.Channel, SecurityElement.Escape (app.UserID), SecurityElement.Escape (app.Password));
		}

		void SaveClick (object sender, EventArgs e)
		{
			// Every value the user typed is escaped before it is concatenated into the XML, and
			// null text becomes empty.
			string note = SecurityElement.Escape (FindViewById<EditText> (Resource.Id.editDuty_note).Text ?? "");

			// Remarks-edit mode sends only the entry id and the new note.
			if (m_logEntryID != null) {
				CoreProcessCommand.Send (this, EventHeader ((int)ActivityID.EDITLOG_SETLOGENTRY_EDITLOGENTRY_FROM_DUTYACTIVITY) + "<Id>" + SecurityElement.Escape (m_logEntryID) + "</Id><Note>" + note + "</Note></Event>");
				return;
			}

			string odometer = FindViewById<EditText> (Resource.Id.editDuty_odometer).Text;
			// TimeStamp is the device's local time at the moment of saving, in invariant
			// yyyy/MM/dd HH:mm:ss. A blank odometer is sent as 0; any other text is parsed with
			// the current culture and written back with the invariant one, so 1234.5 stays 1234.5.
			string command = EventHeader ((int)ActivityID.EDITLOG_SETLOGENTRY) +
				"<UserState>" + m_state + "</UserState>" +
				"<TimeStamp>" + DateTime.Now.ToString ("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) + "</TimeStamp>" +
				"<Odometer>" + ((odometer == null || odometer.Trim () == "") ? 0 : Convert.ToDouble (odometer)).ToString (CultureInfo.InvariantCulture) + "</Odometer>" +
				"<Location><City>" + SecurityElement.Escape (FindViewById<EditText> (Resource.Id.editDuty_city).Text ?? "") + "</City>" +
				"<State>" + SecurityElement.Escape (FindViewById<EditText> (Resource.Id.editDuty_stateProvince).Text ?? "") + "</State></Location>" +
				"<Note>" + note + "</Note>" +
				"<StopAction>" + SecurityElement.Escape (GetStopActionId ()) + "</StopAction></Event>";

			// In this branch the command only travels as an extra to the inspection screen, and
			// nothing is sent from here; Finish takes this form off the back stack.
			if (m_isNewDVIR) {
				// The inspection screen sends the duty change when it signs off
				Intent intent = new Intent (this, typeof(DVIRActivity));
				intent.PutExtra ("garnebex.dutyCommand", command);
				StartActivity (intent);
				Finish ();
			} else {
				CoreProcessCommand.Send (this, command);
			}
		}

		/// <summary>
		/// Handles the replies to the commands above. The context is the activity that registered
		/// the receiver, so the cast holds.
		/// </summary>
		private class EditDutyReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{
				EditDutyActivity activity = (EditDutyActivity)context;
				// Both save replies are handled the same way but carry their XML under different
				// extra keys. ACK closes the screen; any other reply shows its text in a toast and
				// keeps the form open.
				if (intent.Action == "GARNEBEX_EDITDUTY_SETLOGENTRY" || intent.Action == "GARNEBEX_EDITLOGENTRY") {
					string response = intent.GetStringExtra (intent.Action == "GARNEBEX_EDITLOGENTRY" ? "garnebex.edit_logentry_response" : "garnebex.setlogentry_response");
					XmlSerializer serializer = new XmlSerializer (typeof(EventResponse));
					EventResponse eventResponse = (EventResponse)serializer.Deserialize (new StringReader (response));
					if (eventResponse.Response == Common.m_strACK) {
						activity.Finish ();
					} else {
						Toast.MakeText (activity, eventResponse.Value, ToastLength.Long).Show ();
					}
				} else if (intent.Action == "GARNEBEX_EDITSTATE_ALLSTOPS") {
					XmlSerializer serializer = new XmlSerializer (typeof(QueryStopActionsEvent));
					QueryStopActionsEvent stopActions = (QueryStopActionsEvent)serializer.Deserialize (new StringReader (intent.GetStringExtra ("garnebex.editstate_allstops")));
					// A non-ACK stop-action reply is ignored: the spinner stays as it was, and the
					// empty cache makes the next visit ask again.
					if (stopActions.Response == Common.m_strACK) {
						((GarnebexApplication)activity.Application).AllStopActions = stopActions;
						activity.FillStopActions ();
					}
				} else if (intent.Action == "GARNEBEX_LOCATIONS") {
					// Takes the first Location child of the reply; the string casts give null
					// instead of throwing when City or State is missing.
					XElement location = XElement.Parse (intent.GetStringExtra ("garnebex.locations")).Element ("Location");
					if (location != null) {
						activity.FindViewById<EditText> (Resource.Id.editDuty_city).Text = (string)location.Element ("City");
						activity.FindViewById<EditText> (Resource.Id.editDuty_stateProvince).Text = (string)location.Element ("State");
					}
				}
			}
		}
	}
}
