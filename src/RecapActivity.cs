/*
 * Builds the driving-hour recap table from two broadcasts sent by the core processor. OnCreate
 * registers the receiver and sends event 302 with today's date. A GARNEBEX_UNSIGNEDDATES reply
 * fills m_unsignedDates and sends event 212 asking for 14 days of recap. The GARNEBEX_RECAP_INFO
 * reply then adds one row per day, with "No" in the fifth column when the day is unsigned or has
 * no cycle. The unsigned list is read while rows are built, so the 212 request is sent only from
 * the unsigned-dates handler.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Telephony;
using System.Xml.Serialization;
using System.IO;
using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "Driving Hour Recap", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class RecapActivity : Activity {
		protected override void OnCreate (Bundle bundle){
			base.OnCreate (bundle);
			Window.RequestFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.Recap);
			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			m_receiver = new RecapReceiver ();
			IntentFilter filter = new IntentFilter ();
			filter.AddAction ("GARNEBEX_RECAP_INFO");
			filter.AddAction ("GARNEBEX_UNSIGNEDDATES");
			// Registered before the request goes out, so the reply cannot arrive ahead of the
			// receiver.
			RegisterReceiver (m_receiver, filter, ReceiverFlags.NotExported);

			string strEvent = "<Event Id=\"302\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"> <Date>{1}</Date></Event>";
			// Arguments fill {0} channel, {1} date, {2} user and {3} password, matching the
			// template's out-of-order placeholders; only the credentials are escaped.
			string command =  string.Format (strEvent, ((GarnebexApplication)Application).Channel, DateTime.Today.ToString ("yyyy/MM/dd"), SecurityElement.Escape (((GarnebexApplication)Application).UserID), SecurityElement.Escape (((GarnebexApplication)Application).Password));
			Intent serv = new Intent ("com.garnebex.logbook.CoreprocessorService");
			serv.SetPackage (Common.m_pkgCoreProcessor);
			serv.PutExtra ("extra", command);
			StartService (serv);
		}

		RecapReceiver m_receiver;
		protected override void OnDestroy () {
			UnregisterReceiver (m_receiver);
			base.OnDestroy ();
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

		/// <summary>
		/// Filled by the unsigned-dates handler and read when recap rows are built; it only grows,
		/// so a repeated broadcast adds duplicates, which Contains ignores.
		/// </summary>
		List<string> m_unsignedDates = new List<string>();
		class RecapReceiver: BroadcastReceiver {
			public override void  OnReceive (Context context, Intent intent) {
				if (intent.Action == "GARNEBEX_RECAP_INFO") {
					string logDates  = intent.GetStringExtra("garnebex.recap_info");
					var xmlReader = new XmlSerializer (typeof(RecapEvent));
					var recapEvent = (RecapEvent) xmlReader.Deserialize(new StringReader(logDates));

					TableLayout table = ((RecapActivity)context).FindViewById<TableLayout> (Resource.Id.Recap_DataTable);
					// i holds the day count and j the row; Recaps[i-j-1] walks the list backwards,
					// so with 14 days row 0 shows Recaps[13] and row 13 shows Recaps[0]. Recaps
					// must hold at least NumberOfDays entries.
					for(int i=recapEvent.RecapList.NumberOfDays, j=0; j<i; j++){
						TableRow.LayoutParams param = new TableRow.LayoutParams(TableLayout.LayoutParams.MatchParent, TableLayout.LayoutParams.MatchParent);
						param.Weight = 1.2f;
						// Width 0 with weights makes cells share the row by weight: the date and
						// cycle columns get 1.2 parts each and the other four get 1 part each, out
						// of 6.4.
						param.Width = 0;

						TableRow.LayoutParams param2 = new TableRow.LayoutParams(TableLayout.LayoutParams.MatchParent, TableLayout.LayoutParams.MatchParent);
						param2.Weight = 1f;
						param2.Width = 0;

						TableRow tr = new TableRow(context);
						TextView txt1 = new TextView(context);
						txt1.Text = recapEvent.RecapList.Recaps[i-j-1].Date;
						txt1.LayoutParameters = param;
						txt1.SetTextAppearance(context, Android.Resource.Style.TextAppearanceMedium);
						txt1.Gravity = GravityFlags.CenterHorizontal;
						tr.AddView(txt1, 0);
						TextView txt2 = new TextView (context);
						txt2.Text = recapEvent.RecapList.Recaps[i-j-1].CycleDesc;
						txt2.LayoutParameters = param;
						txt2.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
						txt2.Gravity = GravityFlags.CenterHorizontal;
						tr.AddView (txt2, 1);
						TextView txt3 = new TextView (context);
						txt3.Text = recapEvent.RecapList.Recaps[i-j-1].CycleTotal;
						txt3.LayoutParameters = param2;
						txt3.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
						txt3.Gravity = GravityFlags.CenterHorizontal;
						tr.AddView (txt3, 2);
						TextView txt4 = new TextView (context);
						txt4.Text = recapEvent.RecapList.Recaps[i-j-1].DayUsed;
						txt4.LayoutParameters = param2;
						txt4.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
						txt4.Gravity = GravityFlags.CenterHorizontal;
						tr.AddView (txt4, 3);//used
						TextView txt5 = new TextView (context);
						// "No" when the date string is in the unsigned list or the cycle
						// description is "-"; the date must match the unsigned entry text exactly.
						txt5.Text = ((RecapActivity)context).m_unsignedDates.Contains(txt1.Text)==true || txt2.Text=="-"? "No":"Yes";
						txt5.LayoutParameters = param2;
						txt5.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
						txt5.Gravity = GravityFlags.CenterHorizontal;
						tr.AddView (txt5, 4);
						TextView txt6 = new TextView (context);
						txt6.Text = "No";
						txt6.LayoutParameters = param2;
						txt6.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
						txt6.Gravity = GravityFlags.CenterHorizontal;
						tr.AddView (txt6, 5);
						// Inserting at j keeps rows in loop order from the top of the table.
						table.AddView (tr, j);
					}
				}
				else if (intent.Action == "GARNEBEX_UNSIGNEDDATES") {
					string dates  = intent.GetStringExtra("garnebex.unsigneddates");
					var xmlReader = new XmlSerializer (typeof(UnsignedDatesEvent));
					var unsignedDatesEvent = (UnsignedDatesEvent) xmlReader.Deserialize(new StringReader(dates));
					string strRecapEvent = " <Event Id=\"212\" Tag=\"2\" Channel=\"{0}\"  UserId=\"{1}\" Password=\"{2}\" NumberOfDays=\"{3}\"/>";
					string recapCommand =  string.Format (strRecapEvent, ((GarnebexApplication)((RecapActivity)context).Application).Channel, SecurityElement.Escape (((GarnebexApplication)((RecapActivity)context).Application).UserID), SecurityElement.Escape (((GarnebexApplication)((RecapActivity)context).Application).Password), 14);
					Intent serv = new Intent ("com.garnebex.logbook.CoreprocessorService");
					serv.SetPackage (Common.m_pkgCoreProcessor);
					serv.PutExtra ("extra", recapCommand);
					// The 212 request leaves before the list is filled below, but broadcasts to
					// this receiver run one at a time on the main thread, so its reply is handled
					// only after this method returns.
					context.StartService (serv);

					// A reply with no dates leaves the list unchanged.
					if(unsignedDatesEvent.Dates != null && unsignedDatesEvent.Dates.Length >= 1) {
						foreach(var item in unsignedDatesEvent.Dates)
						{
							((RecapActivity)context).m_unsignedDates.Add(item.Date);
						}
					}
				}
			}
		}
	}
}
