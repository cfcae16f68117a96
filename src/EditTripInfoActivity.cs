/*
 * Edits the current trip's reference, co-driver and attached equipment, then sends them as one XML
 * event. The full equipment list comes from the application cache or, if it is missing, from a
 * request whose reply the nested receiver caches and displays. The IDs passed in the intent decide
 * which rows start checked. Row positions in the list view stay equal to indexes into the
 * equipment array, and SaveClick relies on this. A successful save reply updates the cached job
 * reference and closes the screen.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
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
	[Activity (Label = "Trip Information", ScreenOrientation = ScreenOrientation.Portrait)]
	public class EditTripInfoActivity : Activity
	{
		private EditTripReceiver m_receiver;
		private IntentFilter m_intentFilter;
		private string m_jobID;
		/// <summary>
		/// IDs of equipment already on the trip; when this is null, no row starts checked.
		/// </summary>
		private IList<string> m_equipIDs;
		/// <summary>
		/// Snapshot of the cached list used to build the rows; it stays null until the list has
		/// loaded.
		/// </summary>
		private EquipmentEx[] m_allEquipment;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.EditTripInfo);

			ActionBar.SetDisplayShowHomeEnabled (false);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			m_jobID = Intent.GetStringExtra ("garnebex.jobID");
			m_equipIDs = Intent.GetStringArrayListExtra ("garnebex.equipments");
			FindViewById<EditText> (Resource.Id.editTrip_jobRef).Text = Intent.GetStringExtra ("garnebex.jobRef");
			FindViewById<EditText> (Resource.Id.editTrip_coDriver).Text = Intent.GetStringExtra ("garnebex.coDriver");
			FindViewById<Button> (Resource.Id.editTrip_btnSave).Click += SaveClick;

			m_receiver = new EditTripReceiver ();
			m_intentFilter = new IntentFilter ();
			m_intentFilter.AddAction (Common.m_actGarnebexEditTripAllEquipments);
			m_intentFilter.AddAction ("GARNEBEX_SETEQUIPMENT");

			GarnebexApplication app = (GarnebexApplication)Application;
			// Requests the list when the cache or its array is missing. The receiver caches only
			// an ACK reply that has equipment, so an empty reply leads to a new request on the
			// next visit.
			if (app.AllEquipment == null || app.AllEquipment.Equipment == null) {
				new CoreProcessCommand (this) { Channel = app.Channel, UserID = app.UserID, Password = app.Password, EventID = (int)ActivityID.REQ_GRID_EDITTRIP_ALLEQUIPMENTS }.Send ();
			} else {
				FillEquipments ();
			}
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

		protected override void OnPause ()
		{
			base.OnPause ();
			this.UnregisterReceiver (m_receiver);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			this.RegisterReceiver (m_receiver, m_intentFilter, ReceiverFlags.NotExported);
		}

		/// <summary>
		/// Labels read "Type : Desc", or just Desc when Type is null, so Type Trailer with Desc T12
		/// gives "Trailer : T12". Rows are added in array order, so row i is m_allEquipment[i], and
		/// a row starts checked when its Id is among the IDs passed in.
		/// </summary>
		void FillEquipments ()
		{
			m_allEquipment = ((GarnebexApplication)Application).AllEquipment.Equipment;
			List<string> items = new List<string> ();
			foreach (EquipmentEx equip in m_allEquipment) {
				items.Add (equip.Type != null ? equip.Type + " : " + equip.Desc : equip.Desc);
			}
			ListView equipList = FindViewById<ListView> (Resource.Id.editTrip_equipments);
			equipList.Adapter = new ArrayAdapter (this, Android.Resource.Layout.SimpleListItemMultipleChoice, items);
			for (int i = 0; i < m_allEquipment.Length; i++) {
				equipList.SetItemChecked (i, m_equipIDs != null && m_equipIDs.Contains (m_allEquipment[i].Id));
			}
		}

		/// <summary>
		/// Builds the event by concatenating escaped values. JobId is left out when it is null or
		/// empty, while RefId and CoDriver are always present, possibly empty. One Equipment
		/// element is added for each checked row, found by the same index; if the list never
		/// loaded, no equipment is sent.
		/// </summary>
		void SaveClick (object sender, EventArgs e)
		{
			GarnebexApplication app = (GarnebexApplication)Application;
			string strEvent = String.Format ("<Event Id=\"105\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\">", app.Channel, SecurityElement.Escape (app.UserID), SecurityElement.Escape (app.Password));
			if (m_jobID != null && m_jobID != "") {
				strEvent += "<JobId>" + SecurityElement.Escape (m_jobID) + "</JobId>";
			}
			strEvent += "<RefId>" + SecurityElement.Escape (FindViewById<EditText> (Resource.Id.editTrip_jobRef).Text ?? "") + "</RefId>" +
				"<CoDriver>" + SecurityElement.Escape (FindViewById<EditText> (Resource.Id.editTrip_coDriver).Text ?? "") + "</CoDriver>";
			ListView equipList = FindViewById<ListView> (Resource.Id.editTrip_equipments);
			if (m_allEquipment != null) {
				for (int i = 0; i < m_allEquipment.Length; i++) {
					if (equipList.IsItemChecked (i)) {
						strEvent += "<Equipment Id=\"" + SecurityElement.Escape (m_allEquipment[i].Id) + "\"/>";
					}
				}
			}
			CoreProcessCommand.Send (this, strEvent + "</Event>");
		}

		private class EditTripReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{
				EditTripInfoActivity activity = (EditTripInfoActivity)context;
				// Caching the list here lets later visits skip the request.
				if (intent.Action == Common.m_actGarnebexEditTripAllEquipments) {
					XmlSerializer serializer = new XmlSerializer (typeof(QueryEquipmentListEvent));
					QueryEquipmentListEvent allEquip = (QueryEquipmentListEvent)serializer.Deserialize (new StringReader (intent.GetStringExtra (Common.m_keyEditTripAllEquipments)));
					if (allEquip.Response == Common.m_strACK && allEquip.Equipment != null) {
						((GarnebexApplication)activity.Application).AllEquipment = allEquip;
						activity.FillEquipments ();
					}
				} else if (intent.Action == "GARNEBEX_SETEQUIPMENT") {
					string response = intent.GetStringExtra ("garnebex.codriver");
					XmlSerializer serializer = new XmlSerializer (typeof(EventResponse));
					EventResponse eventResponse = (EventResponse)serializer.Deserialize (new StringReader (response));
					// The reply XML is read from the co-driver extra key. ACK stores the typed job
					// reference as the application's latest one before the screen closes; any
					// other reply is shown in a toast and the form stays open.
					if (eventResponse.Response == Common.m_strACK) {
						((GarnebexApplication)activity.Application).LatestJobRef = activity.FindViewById<EditText> (Resource.Id.editTrip_jobRef).Text;
						activity.Finish ();
					} else {
						Toast.MakeText (activity, eventResponse.Value, ToastLength.Long).Show ();
					}
				}
			}
		}
	}
}
