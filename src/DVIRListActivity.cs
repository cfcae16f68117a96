/*
 * Lists the day's vehicle inspections in a table and opens one when tapped. OnResume registers a
 * private receiver and sends the core processor service an XML event in a started-service intent,
 * asking for the inspection list for the application's current date. OnCreate also requests the
 * full equipment list when the application has none cached. Replies arrive as broadcasts: the
 * inspection list rebuilds the table rows, and the equipment list is stored on the application so
 * rows can show each equipment's type. OnPause unregisters the receiver, so only replies that
 * arrive while the screen is in the foreground are handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Security;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Graphics;

using Garnebex;

using OxyPlot;
using OxyPlot.Series;

namespace wlandroidui
{
	[Activity (Label = "DVIR List", ScreenOrientation = ScreenOrientation.Portrait)]			
	public class DVIRListActivity : Activity
	{
		/// <summary>
		/// Created once in OnCreate and reused for each register/unregister pair in OnResume and
		/// OnPause.
		/// </summary>
		private DVIRListReceiver m_dvirListReceiver = null;
		private	IntentFilter m_intentFilter = null;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.ActivityDVIR);

			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			m_dvirListReceiver = new DVIRListReceiver ();
			m_intentFilter = new IntentFilter ();
			m_intentFilter.AddAction (Common.m_actGarnebexDVIRList);
			// In case the equipments list hasn't been initialized yet (happens if the user visits this page before EditTrip or HOS Log),
			// Let's ask for it now as we will need it later		
			m_intentFilter.AddAction (Common.m_actGarnebexEditTripAllEquipments);			

			// Null means no equipment reply has been stored yet. The reply is caught by the same
			// receiver through the second action added above.
			if (((GarnebexApplication)(this.Application)).AllEquipment == null) 
			{
				string strEvent = "<Event Id=\"104\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\"/>"; 
				// Channel fills {0}. The user ID and password go through SecurityElement.Escape so
				// that quotes or ampersands cannot break the XML attribute values.
				strEvent = String.Format(strEvent, 
					((GarnebexApplication)(this.Application)).Channel,
					SecurityElement.Escape(((GarnebexApplication)(this.Application)).UserID),
					SecurityElement.Escape(((GarnebexApplication)(this.Application)).Password));
				Android.Content.Intent serviceIntent = new Android.Content.Intent(Common.m_actCoreProcessorService);
				serviceIntent.SetPackage(Common.m_pkgCoreProcessor);
				serviceIntent.PutExtra (Common.m_keyCoreprocEvent, strEvent); 
				this.StartService (serviceIntent); 	
			}
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.menu_create, menu); 
			return base.OnCreateOptionsMenu (menu);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{		
			case Android.Resource.Id.Home:
				this.Finish ();	
				return true;
			// Starts EditDutyActivity flagged as a new DVIR rather than opening an existing one.
			case Resource.Id.create:
				Intent editIntent = new Intent (this, typeof(EditDutyActivity));
				editIntent.PutExtra (Common.m_keyIsNewDVIR, true);
				this.StartActivity (editIntent);	
				return true;

			default:
				return base.OnOptionsItemSelected (item);
			}
		}
	
		protected override void OnPause()
		{
			base.OnPause();

			this.UnregisterReceiver (m_dvirListReceiver);
		}

		protected override void OnResume ()
		{
			base.OnResume();

			// NotExported keeps other apps from delivering broadcasts to this receiver.
			this.RegisterReceiver (m_dvirListReceiver, m_intentFilter, ReceiverFlags.NotExported);

			// Placeholders follow argument order, not their position in the text: {1} is
			// CurrentDate inside InspectionDate, and {2} and {3} are the escaped credentials.
			String strEvent = "<Event Id=\"802\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"> <InspectionDate>{1}</InspectionDate></Event>"; 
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

		private class DVIRListReceiver : BroadcastReceiver		
		{
			public override void OnReceive(Context context, Intent intent) 
			{
				if (intent.Action == Common.m_actGarnebexDVIRList) 
				{	
					string dvirListStr = intent.GetStringExtra (Common.m_keyDVIRList);
					XmlSerializer serializer = new XmlSerializer(typeof(GetDVIRListEvent));
					GetDVIRListEvent dvirList = (GetDVIRListEvent)serializer.Deserialize (new StringReader (dvirListStr));
					// A reply that is not an ACK, or that carries no inspections, leaves the
					// existing table untouched.
					if (dvirList.Response == Common.m_strACK && dvirList.Inspection != null) 
					{
						//TableLayout is used as ##rows## * ##columns##
						TableLayout dvirTable = ((DVIRListActivity)context).FindViewById<TableLayout> (Resource.Id.tableDVIR);		
						// The count is read before the loop because ChildCount shrinks as views
						// are removed. Removing index 0 that many times empties the table.
						int childCount = dvirTable.ChildCount;
						for (int count = 0; count < childCount; count++) 
						{ 
							dvirTable.RemoveViewAt(0);
						}

						int rowCount = dvirList.Inspection.Length;

						for (int idxRow = 0; idxRow < rowCount; idxRow++) 
						{ 	
							// Every cell uses width 0, so column widths come only from the
							// weights: time 1.5, equipment 3, defects 1 and signed 1, out of 6.5.
							// For example, on a 650-pixel row the equipment column gets 300
							// pixels.
							TableRow.LayoutParams layoutParam = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
							layoutParam.Weight = 3;
							layoutParam.Width = 0;

							TableRow.LayoutParams layoutParamSmall = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
							layoutParamSmall.Weight = 1.5f;
							layoutParamSmall.Width = 0;

							TableRow.LayoutParams layoutParamYesNo = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
							layoutParamYesNo.Weight = 1;
							layoutParamYesNo.Width = 0;

							TableRow thisRow = new TableRow (context); 

							//time
							TextView timeText = new TextView (context);
							// InsTime must be parseable by DateTime.Parse, and only hours and
							// minutes are shown.
							timeText.Text = DateTime.Parse (dvirList.Inspection[idxRow].InsTime).ToString ("HH:mm"); 
							timeText.LayoutParameters = layoutParamSmall;					
							timeText.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
							timeText.Gravity = GravityFlags.CenterHorizontal;		
							thisRow.AddView (timeText, 0);
						
							//equipment
							TextView labelText = new TextView (context);
							labelText.Text = ((GarnebexApplication)(((DVIRListActivity)context).Application)).getEquipmentTypeById(dvirList.Inspection[idxRow].EquipmentId) + " : " + dvirList.Inspection[idxRow].Equipment;
							labelText.LayoutParameters = layoutParam;					
							labelText.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
							labelText.Gravity = GravityFlags.CenterHorizontal;		
							thisRow.AddView (labelText, 1);

							//HasDefects
							TextView defText = new TextView (context);	
							// Shows "Yes" only when the defect list exists and has at least one
							// item.
							defText.Text = (dvirList.Inspection[idxRow].Defects.InspectionItem != null 
								&& dvirList.Inspection[idxRow].Defects.InspectionItem.Count() > 0) ? "Yes" : "No";
							defText.LayoutParameters = layoutParamYesNo;					
							defText.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
							defText.Gravity = GravityFlags.CenterHorizontal;		
							thisRow.AddView (defText, 2);

							//Signed
							TextView signText = new TextView (context);	
							// This is an exact, case-sensitive match against "True"; any other
							// value shows "No".
							signText.Text = dvirList.Inspection[idxRow].Signed == "True" ? "Yes" : "No";
							signText.LayoutParameters = layoutParamYesNo;					
							signText.SetTextAppearance (context, Android.Resource.Style.TextAppearanceMedium);
							signText.Gravity = GravityFlags.CenterHorizontal;		
							thisRow.AddView (signText, 3);

							// The row's Id is its index into Inspection. The handler passes that
							// index along with the whole raw reply string, so DVIRActivity can
							// pick the same inspection back out.
							thisRow.Click += delegate (object sender, EventArgs e) 
							{
								Intent dvirIntent = new Intent (context, typeof(DVIRActivity));
								dvirIntent.PutExtra (Common.m_keyInsIndex, ((View)sender).Id); 
								dvirIntent.PutExtra (Common.m_keyInspections, dvirListStr);
								context.StartActivity (dvirIntent);
							};

							thisRow.Id = idxRow;
							thisRow.SetBackgroundResource(Resource.Drawable.row_selector);				
							dvirTable.AddView (thisRow, idxRow);			
						}	
					}	
				}
				else if (intent.Action == Common.m_actGarnebexEditTripAllEquipments) 
				{
					string allEquipmentStr = intent.GetStringExtra (Common.m_keyEditTripAllEquipments);
					XmlSerializer serializer = new XmlSerializer(typeof(QueryEquipmentListEvent));
					QueryEquipmentListEvent allEquipment = (QueryEquipmentListEvent)serializer.Deserialize (new StringReader (allEquipmentStr));
					// Non-ACK replies are ignored, which leaves AllEquipment unchanged.
					if (allEquipment.Response == Common.m_strACK) 
					{
						((GarnebexApplication)(((DVIRListActivity)context).Application)).AllEquipment = allEquipment; 
					}	
				}
			}

		}		
	}
}
