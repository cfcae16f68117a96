/*
 * Shows the notes of the current day's duty log entries and lets the user open unsigned ones for
 * editing. OnResume registers a receiver and asks the core processor service for the day's log
 * with an XML event. The broadcast reply is deserialized, and each entry after the first becomes a
 * table row of time and note. Rows for unsigned entries open EditDutyActivity with the entry's
 * state, odometer, ID, time and note, and ask it to focus the note field. The receiver is
 * unregistered in OnPause.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Security;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Util;

using Garnebex;

namespace wlandroidui 
{
	[Activity (Label = "Note", ScreenOrientation = ScreenOrientation.Portrait)]			
	public class NoteActivity : Activity
	{
		/// <summary>
		/// Replaced with a new instance on every OnResume and unregistered in the matching OnPause.
		/// </summary>
		private RemarkNoteReceiver m_noteReceiver = null;
		private	IntentFilter m_intentFilter = null;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.ActivityNote);

			// Hides the app icon but keeps the Up affordance, which OnOptionsItemSelected maps to
			// Finish.
			ActionBar.SetDisplayShowHomeEnabled(false);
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

		protected override void OnPause()
		{
			base.OnPause();

			this.UnregisterReceiver (m_noteReceiver);
		}

		protected override void OnResume ()
		{
			base.OnResume();

			m_noteReceiver = new RemarkNoteReceiver ();
			m_intentFilter = new IntentFilter ();
			m_intentFilter.AddAction(Common.m_actGarnebexGridAllLog); 

			this.RegisterReceiver (m_noteReceiver, m_intentFilter, ReceiverFlags.NotExported); 

			// {1} is CurrentDate, placed in LogDate. {2} and {3} are the user ID and password,
			// XML-escaped so they can sit inside attribute values.
			string strEvent = "<Event Id=\"204\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"> <LogDate>{1}</LogDate></Event>"; 
			strEvent = String.Format(strEvent, 
				((GarnebexApplication)(this.Application)).Channel,
				((GarnebexApplication)(this.Application)).CurrentDate,
				SecurityElement.Escape(((GarnebexApplication)(this.Application)).UserID),
				SecurityElement.Escape(((GarnebexApplication)(this.Application)).Password));
			Android.Content.Intent serviceIntent = new Android.Content.Intent(Common.m_actCoreProcessorService);
			serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
			serviceIntent.PutExtra (Common.m_keyCoreprocEvent, strEvent); 
			this.StartService (serviceIntent); 
		}

		private class RemarkNoteReceiver : BroadcastReceiver		
		{
			public override void OnReceive(Context context, Intent intent) 
			{
				if (intent.Action == Common.m_actGarnebexGridAllLog) 
				{					
					string allLogsStr = intent.GetStringExtra (Common.m_keyGridAllLogs);
					XmlSerializer serializer = new XmlSerializer(typeof(LogEvent));
					LogEvent allLogs = (LogEvent)serializer.Deserialize (new StringReader (allLogsStr));
					if (allLogs.Response == Common.m_strACK)
					{
						TableLayout noteTable = ((NoteActivity)context).FindViewById<TableLayout> (Resource.Id.tableNote); 
						// The first two children are kept and everything after them is removed.
						// With 5 children, index 2 is removed three times, which leaves 2.
						int childCount = noteTable.ChildCount;
						for (int count = 2; count < childCount; count++)
						{
							noteTable.RemoveViewAt(2);
						}

						// Entry 0 is never shown, so at least two entries are needed before any
						// row is added.
						if (allLogs.LogEntries != null && allLogs.LogEntries.Length > 1)
						{
							float scale = context.Resources.DisplayMetrics.Density;
							int rowCount = allLogs.LogEntries.Length;
							for (int idxRow = 1; idxRow < rowCount; idxRow++)
							{
								TableRow.LayoutParams layoutParam = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);

								TableRow thisRow = new TableRow(context);

								//time
								TextView timeText = new TextView (context);
								string logTime = allLogs.LogEntries[idxRow].Time;
								timeText.Text = DateTime.Parse (logTime).ToString ("HH:mm"); 
								timeText.LayoutParameters = layoutParam;		
								// Converts 60 density-independent pixels to physical pixels,
								// rounded to the nearest pixel. At density 2.0, 60*2+0.5 = 120.5,
								// which truncates to 120.
								timeText.SetMinWidth((int)(60f * scale + 0.5f));		
								timeText.SetMaxWidth((int)(60f * scale + 0.5f));		
								timeText.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);	
								timeText.Gravity = GravityFlags.CenterHorizontal;		
								thisRow.AddView (timeText, 0);

								//note
								TextView noteText = new TextView (context);	
								noteText.Text = allLogs.LogEntries [idxRow].Note;
								noteText.LayoutParameters = layoutParam;					
								noteText.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);	
								noteText.Gravity = GravityFlags.CenterHorizontal;		
								thisRow.AddView (noteText, 1);

								// This is an exact string match. Signed entries, and any other
								// value, get no click handler and cannot be opened from here.
								if (allLogs.LogEntries[idxRow].Signed == "False") //only those not signed can be edit
								{
									// A UserState outside the four known states leaves this null,
									// and the null is passed on as the state extra.
									string stateValue = null;
									if (allLogs.LogEntries[idxRow].UserState.Value == Common.m_strOffDuty)
									{
										stateValue = context.GetString(Resource.String.s_offduty)	;
									}
									else if (allLogs.LogEntries[idxRow].UserState.Value == Common.m_strOnDuty)
									{
										stateValue = context.GetString(Resource.String.s_onduty)	;
									}
									else if (allLogs.LogEntries[idxRow].UserState.Value == Common.m_strDriving)
									{
										stateValue = context.GetString(Resource.String.s_driving)	;
									}
									else if (allLogs.LogEntries[idxRow].UserState.Value == Common.m_strSleeping)
									{
										stateValue = context.GetString(Resource.String.s_sleeping)	;
									}
									// Copied into locals inside the loop so each row's handler
									// keeps its own entry ID and time.
									string logEntryID = allLogs.LogEntries[idxRow].Id; 
									thisRow.Click += delegate (object sender, EventArgs e) 
									{
										Intent editIntent = new Intent (context, typeof(EditDutyActivity));
										editIntent.PutExtra (Common.m_keyCurrentState, stateValue);
										// Odometer and note are read at tap time using the row Id,
										// which equals the entry index.
										editIntent.PutExtra (Common.m_keyCurrentOdometer, allLogs.LogEntries[((View)sender).Id].Odometer.Value);
										editIntent.PutExtra (Common.m_keyLogEntryID, logEntryID);
										editIntent.PutExtra (Common.m_keyLogEntryTimeString, logTime);
										editIntent.PutExtra (Common.m_keyLogEntryNote, allLogs.LogEntries[((View)sender).Id].Note);
										editIntent.PutExtra (Common.m_keyLogEntryNoteRequestFocus, true);
										context.StartActivity (editIntent);
									};
								}

								// Row idxRow goes to table position idxRow + 1, so entry 1 lands
								// at index 2, right after the two kept children.
								thisRow.Id = idxRow;
								thisRow.SetBackgroundResource(Resource.Drawable.row_selector);				
								noteTable.AddView (thisRow, idxRow + 1);
							}
						}
					}	
				}
			}
		}
	}
}
