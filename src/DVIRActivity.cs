/*
 * Drives a per-equipment inspection screen: the category table on the left and the item table
 * below are rebuilt from category and inspection data held on the application object, and a Yes/No
 * defect flag is shown for each row. Data arrives asynchronously. Refresh and updateEquipList send
 * XML requests to a core-processor service, and DVIRReceiver handles the broadcast replies,
 * storing results on the application object and chaining the next request. The order is
 * categories, then all equipment, then trip info, which fills the equipment spinner. The spinner's
 * selection then calls updateDVIRCategory, which calls updateInspectionItems. An insIndex extra
 * opens the screen read-only on a stored inspection, while a dutyCommand extra pre-fills time,
 * odometer and location for a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text.Method;
using Garnebex;



namespace wlandroidui
{
	/// <summary>
	/// Locks the screen to portrait, so the tables are built only for that orientation.
	/// </summary>
	[Activity (Label = "DVIR", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class DVIRActivity : Activity
	{
		/// <summary>
		/// Created in OnCreate and registered only between OnResume and OnPause, so replies that
		/// arrive while paused are not seen until Refresh asks again.
		/// </summary>
		DVIRReceiver m_dvirReceiver;
		IntentFilter m_intentFilter;

        /// <summary>
        /// Categories for the selected equipment type, in displayed row order, so a row's Id
        /// indexes this array.
        /// </summary>
        Category[] DVIRCategory;
		/// <summary>
		/// Inspections deserialized from the garnebex.inspections extra; it is set only in
		/// read-only mode.
		/// </summary>
		Inspection[] m_Inspection;
		/// <summary>
		/// Raw XML from the dutyCommand extra; it is parsed for defaults and later sent unchanged
		/// to the service when sign-off finishes.
		/// </summary>
		string m_command;

		List<List<int>> defectIndex;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// RequestFeature must come before SetContentView, or Android throws.
			this.Window.RequestFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.DVIR);


			ActionBar.SetDisplayShowHomeEnabled (true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			((GarnebexApplication)Application).SavedSignature = null;
			((GarnebexApplication)Application).SignatureData = null;
			((GarnebexApplication)Application).ClearSignedDVIR ();

			// Kept as a string and deserialized only when a non-negative inspection index is also
			// supplied.
			m_DVIRInfo = Intent.GetStringExtra("garnebex.inspections");


			Spinner inspectHour = FindViewById<Spinner>(Resource.Id.dvir_time_hours);
			List<string> timeHours = new List<string>();
			// Hour spinner positions 0 to 23 equal the hour, so SetSelection(time.Hour) picks the
			// matching entry.
			for(int i=0;i < 24; i++)
			{
				timeHours.Add(i.ToString());
			}
			var adapterInspectHour = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, timeHours);
			inspectHour.Adapter = adapterInspectHour;

			Spinner inspectTimeQuarter = FindViewById<Spinner>(Resource.Id.dvir_time_quarter);
			// Quarter positions 0 to 3 map to minutes 00, 15, 30 and 45, so minute / 15 gives the
			// index.
			var adapterInspectQuarter = new ArrayAdapter(this, Android.Resource.Layout.SimpleSpinnerItem, new string[] {"00", "15", "30", "45"}.ToList());
			// Both time spinners are read-only; their values come only from the intent extras.
			inspectHour.Enabled = false;
			inspectTimeQuarter.Enabled = false;
			inspectTimeQuarter.Adapter = adapterInspectQuarter;

			EditText odometerText = FindViewById<EditText>(Resource.Id.dvir_odometer_num);

			((GarnebexApplication)Application).Inspections = null;

			// -1 means a new, editable inspection, and any other value is an index into
			// m_Inspection that opens that inspection read-only.
			m_Index = Intent.GetIntExtra("garnebex.insIndex",-1);
			if (m_Index > -1) {
				var xmlSerializer = new System.Xml.Serialization.XmlSerializer (typeof(GetDVIRListEvent));
				var dvirListEvent = (GetDVIRListEvent)xmlSerializer.Deserialize (new System.IO.StringReader (m_DVIRInfo));

				m_Inspection = dvirListEvent.Inspection;		

                ((GarnebexApplication)Application).Inspections = m_Inspection.ToList();

                // Integer division truncates. For example, 14:37 gives hour 14 and quarter 37 / 15
                // = 2, which is "30".
                DateTime time = DateTime.Parse (m_Inspection [m_Index].InsTime);
                inspectHour.SetSelection (time.Hour);
                inspectTimeQuarter.SetSelection (time.Minute / 15);
                odometerText.Text = m_Inspection [m_Index].Odometer.ToString ();

                // The odometer and equipment spinner are locked here, but updateDVIRCategory can
                // re-enable the odometer when the matching inspection is unsigned or absent.
                odometerText.Enabled = false;
                m_stateName = m_Inspection[m_Index].State;
                m_locationName = m_Inspection[m_Index].Location;

                FindViewById<Spinner>(Resource.Id.dvir_equiplist).Enabled = false;
			}

			m_command = Intent.GetStringExtra ("garnebex.dutyCommand");
			if (m_command != null) {								

				var root = System.Xml.Linq.XElement.Parse (m_command);
				odometerText.Text = (root.Element ("Odometer").Value);

				DateTime time = DateTime.Parse (root.Element ("TimeStamp").Value);

				// Unlike the read-only path, this rounds to the nearest quarter. 14:37 gives 2.47
				// and rounds to 2 ("30"), while 14:53 gives 3.53 and rounds to 4, which then wraps
				// to quarter 0 of 15:00.
				var q = (int)Math.Round (time.Minute / 15.0, 0);
				if (q > 3) {
					q = 0;
					// At 23:53 the added hour moves to hour 0 of the next day. Only the hour is
					// used, and the date comes from CurrentDate in GetInspectionTimeStamp.
					time = time.AddHours (1);
				}

				inspectHour.SetSelection (time.Hour);
				inspectTimeQuarter.SetSelection (q);

				// State and City are stored for the Inspection built on save; if either element is
				// missing, .Value throws on null.
				m_stateName = root.Element ("Location").Element ("State").Value;
				m_locationName = root.Element ("Location").Element ("City").Value;
			}

			m_dvirReceiver = new DVIRReceiver ();
			m_intentFilter = new IntentFilter ();
			// These four actions are the replies to the requests sent by Refresh, updateEquipList
			// and the receiver itself.
			m_intentFilter.AddAction ("GARNEBEX_DVIR_CATEGORY");
			m_intentFilter.AddAction ("GARNEBEX_EDITTRIP_ALLEQUIPMENTS");
			m_intentFilter.AddAction ("GARNEBEX_LOCATIONS");
			m_intentFilter.AddAction ("GARNEBEX_TRIPINFO");
		}

		void timeChanged (object sender, AdapterView.ItemSelectedEventArgs e)
		{			
			Refresh ();
		}

		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			((GarnebexApplication)Application).ClearSignedDVIR ();
		}

		protected override void OnPause ()
		{
			base.OnPause ();

			this.UnregisterReceiver (m_dvirReceiver);
		}
		protected override void OnResume ()
		{
			base.OnResume ();

			// Registering here and unregistering in OnPause keep the two calls paired; Refresh
			// then re-requests whatever data is still missing.
			this.RegisterReceiver (m_dvirReceiver, m_intentFilter, ReceiverFlags.NotExported);
			Refresh ();
		}

		/// <summary>
		/// Default -1 keeps the editable mode when no insIndex extra is present.
		/// </summary>
		int m_Index = -1;
        string m_DVIRInfo;
        /// <summary>
        /// The category row that is highlighted, kept across table rebuilds and reset to 0 when the
        /// new table has fewer rows.
        /// </summary>
        int m_currentCategoryIndex;
        string m_stateName;
		string m_locationName;

		/// <summary>
		/// Set only in editable mode, so the save-item toggling in updateDVIRCategory does nothing
		/// in read-only mode.
		/// </summary>
		Android.Views.IMenu m_Menu;		

		/// <summary>
		/// Fires when the equipment adapter is assigned and on each user change, and rebuilds the
		/// category table for the chosen equipment's type.
		/// </summary>
		void dailyEquipmentList_ItemSelected (object sender, AdapterView.ItemSelectedEventArgs e)
		{
			var spinner = (Spinner)sender;
			updateDVIRCategory (((EquipmentEx)spinner.SelectedItem).Type);
		}

		/// <summary>
		/// The timestamp has the form "&lt;CurrentDate&gt; H:MM:00", with no zero padding on the
		/// hour; hour "9" and quarter "15" give "&lt;CurrentDate&gt; 9:15:00". It is parsed with
		/// DateTime.Parse to match stored InsTime values.
		/// </summary>
		string GetInspectionTimeStamp(){
			Spinner inspectHour = FindViewById<Spinner>(Resource.Id.dvir_time_hours);
			Spinner inspectTimeQuarter = FindViewById<Spinner>(Resource.Id.dvir_time_quarter);
			return ((GarnebexApplication)Application).CurrentDate + " " + inspectHour.SelectedItem.ToString()+":"+inspectTimeQuarter.SelectedItem.ToString() + ":00";
		}

		string GetCurrentEquipID() {
			Spinner equipList = FindViewById<Spinner> (Resource.Id.dvir_equiplist);
			return ((EquipmentEx)equipList.SelectedItem).Id;
		}
		string GetCurrentEquipName() {
			Spinner equipList = FindViewById<Spinner> (Resource.Id.dvir_equiplist);
			return ((EquipmentEx)equipList.SelectedItem).Desc;
		}

		/// <summary>
		/// Rebuilds the category table for one equipment type. Defect counts come from the
		/// inspection that matches the selected equipment and the current timestamp, and they drive
		/// row order, the Yes/No cells and the editability of the odometer and save item.
		/// </summary>
		void updateDVIRCategory(string equipType)
		{
			//clear table
            var tempDVIRCategory = (from x in ((GarnebexApplication)Application).DVIRCategory.Category where x.EquipmentType == equipType orderby x.CategoryName select x).ToArray();

			var table = FindViewById<TableLayout> (Resource.Id.CategoryTableLayout);
			var count = table.ChildCount;
			for (var i = 0; i < count; i++) {
				// Removing index 0 count times empties the table, because the children shift down
				// after each removal.
				table.RemoveViewAt (0);
			}

			//question's background
			Spinner dailyEquipmentList = FindViewById<Spinner> (Resource.Id.dvir_equiplist);
			String equipId = ((EquipmentEx)dailyEquipmentList.SelectedItem).Id;

			int length = tempDVIRCategory.Length;

            bool isAllSigned = false;
            var inspections = ((GarnebexApplication)Application).Inspections;

            // Every category starts at 0 defects. Add throws if two categories share a CategoryId.
            Dictionary<string, int> defectsNum = new Dictionary<string, int>();
            for (int i = 0; i < length; i++)
            {
                defectsNum.Add(tempDVIRCategory[i].CategoryId, 0);
            }

            if (inspections != null)
            {
                // Matches on equipment id and the same parsed time, so an inspection counts only
                // if its InsTime equals the spinner time exactly.
                var inspectionsDate = inspections.Where(insItem => insItem.EquipmentId == equipId && DateTime.Parse(GetInspectionTimeStamp()) == DateTime.Parse(insItem.InsTime));

                if (inspectionsDate.Count() > 0) {
					// A signed inspection (Signed equal to "true" in any letter case) locks the
					// odometer and disables save; only the first match is examined.
					isAllSigned = string.Equals(inspectionsDate.First().Signed, "true", StringComparison.OrdinalIgnoreCase);
					FindViewById<EditText>(Resource.Id.dvir_odometer_num).Enabled = !isAllSigned;

					if (m_Menu != null) {
						var menu_save = m_Menu.FindItem (Resource.Id.action_save);
						menu_save.SetEnabled (!isAllSigned);
					}

                    if (inspectionsDate.First().Defects != null)
                    {
                        for (int i = 0; i < length; i++)
                        {
                            // The lambda captures i, but Count() runs it at once, inside the same
                            // iteration.
                            var defects = inspectionsDate.First().Defects.InspectionItem.Where(defectItem => defectItem.CategoryId == tempDVIRCategory[i].CategoryId);
                            defectsNum[tempDVIRCategory[i].CategoryId] = defects.Count();
                        }
                    }
				}else
                {
                    // Without a matching inspection, editing is re-enabled, even if OnCreate had
                    // disabled the odometer.
                    FindViewById<EditText>(Resource.Id.dvir_odometer_num).Enabled = true;

                    if (m_Menu != null)
                    {
                        var menu_save = m_Menu.FindItem(Resource.Id.action_save);
                        menu_save.SetEnabled(true);
                    }
                }
            }


            // Categories with more defects come first, with ties broken by name. For example,
            // counts A=0, B=2, C=1 give B, C, A.
            DVIRCategory = (from x in tempDVIRCategory
                            where x.EquipmentType == equipType
                            orderby defectsNum[x.CategoryId] descending, x.CategoryName
                            select x).ToArray();

			//Update view(table) content
			for (int i = 0; i < length; i++) {	
				// Width 0 with weights 3 and 1 splits the row 3:1 between the name cell and the
				// Yes/No cell.
				TableRow.LayoutParams tlp1 = new TableRow.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
				tlp1.Weight = 3.0f;
				tlp1.Width = 0;

				TableRow.LayoutParams tlp2 = new TableRow.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
				tlp2.Weight = 1.0f;
				tlp2.Width = 0;

				TableRow row = new TableRow (this);

				TextView categoryCell = new TextView (this);
				categoryCell.Text = DVIRCategory[i].CategoryName;
				categoryCell.LayoutParameters = tlp1;
				categoryCell.SetTextAppearance (this, Android.Resource.Style.TextAppearanceLarge);
				categoryCell.Gravity = GravityFlags.CenterVertical;
				row.AddView (categoryCell, 0);

				TextView defectCell = new TextView (this);
                defectCell.Text = defectsNum[DVIRCategory[i].CategoryId] > 0 ? "Yes" : "No";
				defectCell.LayoutParameters = tlp2;
				defectCell.SetTextAppearance (this, Android.Resource.Style.TextAppearanceLarge);
				defectCell.Gravity = GravityFlags.Center;
				if (defectCell.Text == "Yes")
				{
					defectCell.SetTextColor(Android.Graphics.Color.Red);
				}
				row.AddView (defectCell, 1);

				// The handler reads row.Id rather than i; it is assigned below, before any click
				// can happen, and equals the row's index in the table and in DVIRCategory.
				row.Click += delegate {
					m_currentCategoryIndex = row.Id;
					updateInspectionItems(row.Id);
					
					// Highlights the clicked row and clears the rest, relying on child j being row
					// j.
					for (int j = 0; j < length; j++) {
						if (row.Id == j) {
							row.SetBackgroundColor (Android.Graphics.Color.DimGray);
						} else {
							table.GetChildAt (j).SetBackgroundColor (Android.Graphics.Color.Transparent);
						}
					}
				};

				row.Id = i;
				row.SetBackgroundResource (Resource.Drawable.cell_border);
				table.AddView (row, i);
			}

			// Keeps the previous selection when it is still in range after the rebuild, and
			// otherwise falls back to the first row.
			if (m_currentCategoryIndex >= length)
				m_currentCategoryIndex = 0;

			// With no categories for this type, the item table is left as it was.
			if (length > 0) {
				updateInspectionItems (m_currentCategoryIndex);
				table.GetChildAt (m_currentCategoryIndex).SetBackgroundColor (Android.Graphics.Color.DimGray);
			}
		}

		/// <summary>
		/// Fills the item table for the category at itemIndex in DVIRCategory, with items sorted by
		/// defect level and then name. Each item is marked Yes when the matching inspection has a
		/// defect with the same category and item id.
		/// </summary>
		void updateInspectionItems(int itemIndex)
		{
			//clear table
			var itemDetailTable = FindViewById<TableLayout> (Resource.Id.ScrollViewTable);
			var count = itemDetailTable.ChildCount;
			for (var i = 0; i < count; i++) {
				itemDetailTable.RemoveViewAt (0);
			}

			// The length is taken from the unsorted array, but the sorted copy has the same number
			// of elements.
			int length = DVIRCategory[itemIndex].InspectionItem.Length;
            var items = (from x in DVIRCategory[itemIndex].InspectionItem orderby x.DefectLevel, x.Defect select x).ToArray();

			Spinner dailyEquipmentList = FindViewById<Spinner> (Resource.Id.dvir_equiplist);
			String equipId = ((EquipmentEx)dailyEquipmentList.SelectedItem).Id;

			//Update view(table) content
			for (int i = 0; i < length; i++) {				
				TableRow.LayoutParams tlp1 = new TableRow.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
				tlp1.Weight = 3.0f;
				tlp1.Width = 0;

				TableRow.LayoutParams tlp2 = new TableRow.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
				// Weights 3, 1.5 and 1 share the row between the item, level and Yes/No columns.
				tlp2.Weight = 1.5f;
				tlp2.Width = 0;

				TableRow.LayoutParams tlp3 = new TableRow.LayoutParams (LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.MatchParent);
				tlp3.Weight = 1.0f;
				tlp3.Width = 0;

				TableRow row = new TableRow (this);

				TextView itemCell = new TextView (this);
				itemCell.Text = items[i].Defect;
				itemCell.LayoutParameters = tlp1;
				itemCell.SetTextAppearance (this, Android.Resource.Style.TextAppearanceLarge);
				itemCell.Gravity = GravityFlags.CenterVertical;
				row.AddView (itemCell, 0);

				TextView levelCell = new TextView (this);
                levelCell.Text = items[i].DefectLevel;
				levelCell.LayoutParameters = tlp2;
				levelCell.SetTextAppearance (this, Android.Resource.Style.TextAppearanceLarge);
				levelCell.Gravity = GravityFlags.Center;
				row.AddView (levelCell, 1);

				TextView defectCell = new TextView (this);
				defectCell.Text = "No";
                var insArray = (((GarnebexApplication)Application).Inspections);
				if (insArray != null) {					
                    // Uses the same equipment-and-time match as updateDVIRCategory, so the two
                    // tables agree on which inspection they read.
                    var inspectionsDate = insArray.Where(insItem => insItem.EquipmentId == equipId && DateTime.Parse(GetInspectionTimeStamp()) == DateTime.Parse(insItem.InsTime));
					if (inspectionsDate.Count () > 0 && inspectionsDate.First().Defects != null) {
						//deal with all same category and item
                        var defectItems = inspectionsDate.First().Defects.InspectionItem.Where(defectItem => defectItem.CategoryId == DVIRCategory[itemIndex].CategoryId && defectItem.Id == items[i].Id);
						if (defectItems.Count () > 0) {
							defectCell.Text = "Yes";
						}
					}
				}

				defectCell.LayoutParameters = tlp3;
				defectCell.SetTextAppearance (this, Android.Resource.Style.TextAppearanceLarge);
				defectCell.Gravity = GravityFlags.Center;

				if (defectCell.Text == "Yes")
				{
					defectCell.SetTextColor(Android.Graphics.Color.Red);
				}
				row.AddView (defectCell, 2);

				// Opens the comment screen for this item. The dvir_readonly flag is true whenever
				// the screen was opened on a stored inspection.
				row.Click += delegate {
					var intent = new Intent(this, typeof(DVIRCommentActivity));
					intent.PutExtra("garnebex.defect_index", items[row.Id].Id);
						intent.PutExtra("garnebex.category_index", DVIRCategory[itemIndex].CategoryId);
					intent.PutExtra("garnebex.equipId", equipId);
					intent.PutExtra("garnebex.dvir_readonly", m_Index > -1);
					intent.PutExtra("garnebex.dvir_instime", GetInspectionTimeStamp());
                        intent.PutExtra("garnebex.defect_desc", items[row.Id].Defect);

					this.StartActivity(intent);
				};

				row.Id = i;
				row.SetBackgroundResource (Resource.Drawable.cell_border);
				itemDetailTable.AddView (row, i);
			}
		}
		/// <summary>
		/// Requests the category list when none is cached. Otherwise it either starts loading
		/// equipment, when the spinner has no selection yet, or rebuilds the table for the current
		/// selection.
		/// </summary>
		void Refresh ()
		{
            if (((GarnebexApplication)Application).DVIRCategory == null)
            {
                //DVIR API 801

                 var methodString = "<Event Id=\"801\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"></Event>";
                 // SecurityElement.Escape turns XML-special characters in the user id and password
                 // into entities, so they do not break the XML string.
                 var command = string.Format(methodString, ((GarnebexApplication)Application).Channel, ((GarnebexApplication)Application).CurrentDate, SecurityElement.Escape(((GarnebexApplication)Application).UserID), SecurityElement.Escape(((GarnebexApplication)Application).Password));

                 // The target package is set so the implicit service intent resolves to the
                 // core-processor app.
                 var intent = new Intent("com.garnebex.logbook.CoreprocessorService");
                 intent.SetPackage(Common.m_pkgCoreProcessor);
                 intent.PutExtra("extra", command);
                 StartService(intent);
            }
            else
            {                
                var equipList = FindViewById<Spinner>(Resource.Id.dvir_equiplist);
                // An empty spinner means the trip-info reply has not yet filled the adapter.
                if (equipList == null || equipList.SelectedItem == null)
                {
                    updateEquipList();
                }
                else
                {
                    updateDVIRCategory(((EquipmentEx)equipList.SelectedItem).Type);
                }		
            }
		}

        /// <summary>
        /// Requests all equipment when none is cached; the receiver then sends the trip-info
        /// request itself. When equipment is already cached, it goes straight to the trip-info
        /// request.
        /// </summary>
        void updateEquipList()
        {            
            if (((GarnebexApplication)Application).AllEquipment == null) {
                string methodString = "<Event Id=\"104\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\"/>";
                methodString = string.Format (methodString, ((GarnebexApplication)Application).Channel, SecurityElement.Escape (((GarnebexApplication)Application).UserID), SecurityElement.Escape (((GarnebexApplication)Application).Password));

                var intent = new Intent ("com.garnebex.logbook.CoreprocessorService");
                intent.SetPackage (Common.m_pkgCoreProcessor);
                intent.PutExtra ("extra", methodString);
                StartService (intent);
            } else {
                // Placeholder {1} puts CurrentDate into LogDate, so trip info is fetched for the
                // working date.
                string methodString = "<Event Id=\"600\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"> <LogDate>{1}</LogDate></Event>";
                var command = string.Format(methodString, ((GarnebexApplication)Application).Channel, ((GarnebexApplication)Application).CurrentDate, SecurityElement.Escape(((GarnebexApplication)Application).UserID), SecurityElement.Escape(((GarnebexApplication)Application).Password));

                var intent = new Intent ("com.garnebex.logbook.CoreprocessorService");
                intent.SetPackage (Common.m_pkgCoreProcessor);
                intent.PutExtra ("extra", command);
                StartService (intent);
            }
        }		
		
		
		#region Menu
		public override bool OnCreateOptionsMenu (Android.Views.IMenu menu)
		{
			// Editable mode gets the DVIR menu and keeps a reference for enabling save; read-only
			// mode gets the navigation menu.
			if (m_Index == -1) {
				MenuInflater.Inflate (Resource.Menu.DVIR, menu);
				m_Menu = menu;
			}else {
				MenuInflater.Inflate (Resource.Menu.DVIR_navig, menu);
			}
			return base.OnCreateOptionsMenu (menu);
		}

		public override bool OnOptionsItemSelected (Android.Views.IMenuItem item)
		{
			switch (item.ItemId) {
			// Clears the stored signature so it does not carry over into the next inspection
			// screen.
			case Android.Resource.Id.Home:
				((GarnebexApplication)Application).SavedSignature = null;
				((GarnebexApplication)Application).SignatureData = null;
				Finish ();
				return true;
			case Resource.Id.action_signo:

				bool isAllSigned = false;
				// Sign-off needs at least one inspection, and every one of them must have Signed
				// exactly "true". This check is case-sensitive, unlike the one in
				// updateDVIRCategory.
				if (((GarnebexApplication)Application).Inspections != null && ((GarnebexApplication)Application).Inspections.Count () > 0) {
					var notSignInspections = ((GarnebexApplication)Application).Inspections.Where (inspectionitem => (inspectionitem.Signed == null || inspectionitem.Signed != "true"));

					if (notSignInspections.Count () == 0) {
						isAllSigned = true;
					}
				}

				if (isAllSigned) {
					// Each stored signed-DVIR string is used as a format with {0} set to the
					// current local time, for example "2024/01/05 14:30:00" under this pattern.
					foreach (string strSignedDVIR in ((GarnebexApplication)Application).SignedDVIR) {
						var signedCommand = string.Format (strSignedDVIR, DateTime.Now.ToString ("yyyy/MM/dd HH:mm:ss"));

						var intent = new Intent ("com.garnebex.logbook.CoreprocessorService");
						intent.SetPackage (Common.m_pkgCoreProcessor);
						intent.PutExtra ("extra", signedCommand);
						StartService (intent);
					}

					((GarnebexApplication)Application).SavedSignature = null;
					((GarnebexApplication)Application).SignatureData = null;

					// After the signed reports, the duty command from the intent is sent, and then
					// the screen closes.
					var dutyIntent = new Intent ("com.garnebex.logbook.CoreprocessorService");
					dutyIntent.SetPackage (Common.m_pkgCoreProcessor);
					dutyIntent.PutExtra ("extra", m_command);
					StartService (dutyIntent);

					Finish ();
				} else {
					AlertDialog alert = new AlertDialog.Builder (this).SetTitle ("Warning")
						.SetMessage ("Please sign reports before finish.")
				       .SetPositiveButton (Android.Resource.String.Ok, (o, click_event) => {
					})
						.Create ();
					alert.Show ();
				}

				return true;
			// Reads m_Inspection[m_Index], which exists only when the screen was opened with an
			// inspection index.
			case Resource.Id.action_sig:
					((GarnebexApplication)Application).SignatureData = m_Inspection[m_Index].Signature.SignatureData;

					var signatureIntent = new Intent(this, typeof(SignOffActivity));
					signatureIntent.PutExtra("garnebex.is_signed", true);
					this.StartActivity(signatureIntent);

				return true;
			// Builds an Inspection from the current fields, hands it to UpdateDVIR on the
			// application object, and opens the sign-off screen keyed by equipment id and
			// timestamp.
			case Resource.Id.action_save:
				Inspection inspectionItem = new Inspection ();
				inspectionItem.InsTime = GetInspectionTimeStamp();
				string odometer = FindViewById<TextView> (Resource.Id.dvir_odometer_num).Text;
				inspectionItem.Odometer = (odometer == null || odometer.Trim () == "") ? 0 : Convert.ToDouble (odometer);
				inspectionItem.EquipmentId = GetCurrentEquipID ();
				inspectionItem.Equipment = GetCurrentEquipName ();
				inspectionItem.Location = m_locationName;
				inspectionItem.State = m_stateName;

				((GarnebexApplication)Application).UpdateDVIR (inspectionItem);

                var signOffIntent = new Intent (this, typeof(SignOffActivity));

				Spinner dailyEquipmentList = FindViewById<Spinner> (Resource.Id.dvir_equiplist);
				String equipId = ((EquipmentEx)dailyEquipmentList.SelectedItem).Id;

				signOffIntent.PutExtra ("garnebex.equipId", equipId);

                signOffIntent.PutExtra("garnebex.dvir_instime", GetInspectionTimeStamp());

				signOffIntent.PutExtra ("garnebex.is_divr", true);

				this.StartActivity (signOffIntent);

				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}
		#endregion

		/// <summary>
		/// Shows equipment in the spinner as "Type : Desc", or as Desc alone when Type is null.
		/// Positions serve as ids.
		/// </summary>
		public class EquipmentsAdapter : BaseAdapter<EquipmentEx> {
			List<EquipmentEx> items = null;
			Activity context = null;

			public EquipmentsAdapter (Activity context, List<EquipmentEx> items)
			{
				this.context = context;
				this.items = items;
			}

			public override long GetItemId (int position)
			{
				return position;
			}

			/// <summary>
			/// Linear search that returns the first position whose Id matches, or -1 when none
			/// does.
			/// </summary>
			public int GetItemPosition (string id) {
				int i = -1;
				foreach (EquipmentEx item in items) {
					i++;
					if (item.Id == id)
						return i;
				}

				return -1;
			}

			public override EquipmentEx this [int position] {
				get { return items [position]; }
			}

			public override int Count {
				get { return items.Count; }
			}

			public override View GetView (int position, View convertView, ViewGroup parent)
			{
				EquipmentEx item = items [position];

				// Reuses the recycled view when the spinner offers one, and inflates a new item
				// view only when convertView is null.
				View view = convertView;
				if (view == null) // no view to re-use, create new
					view = context.LayoutInflater.Inflate (Android.Resource.Layout.SimpleSpinnerItem, parent, false);

				if (item.Type != null) {
					view.FindViewById<TextView> (Android.Resource.Id.Text1).Text = item.Type +" : " + item.Desc;
				} else {
					view.FindViewById<TextView> (Android.Resource.Id.Text1).Text = item.Desc;
				}
			
				return view;
			}
		}


		/// <summary>
		/// The context is cast to DVIRActivity in every branch. That holds because the activity
		/// registers this receiver on itself.
		/// </summary>
		class DVIRReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{
				if (intent.Action == "GARNEBEX_DVIR_CATEGORY") {
					string dvirCategory = intent.GetStringExtra ("garnebex.dvir_category");
					var dvirReader = new System.Xml.Serialization.XmlSerializer (typeof(GetDVIRItemsEvent));
					var getDVIRItem = ((GetDVIRItemsEvent)dvirReader.Deserialize (new System.IO.StringReader (dvirCategory)));
					// Only an ACK reply is stored. The next step in the chain then requests
					// equipment or trip info.
					if (getDVIRItem.Response == "ACK") {
                        var dvir = ((DVIRActivity)context);
                        ((GarnebexApplication)dvir.Application).DVIRCategory = getDVIRItem;

                        dvir.updateEquipList();
					}
				}else if (intent.Action == "GARNEBEX_TRIPINFO") {
					var tripInfo = intent.GetStringExtra ("garnebex.tripinfo");
					var tripReader = new System.Xml.Serialization.XmlSerializer (typeof(TripEvent));
					var tripEvent = (TripEvent)tripReader.Deserialize (new System.IO.StringReader (tripInfo));
					if (tripEvent.Response == "ACK") {
						// The ItemSelected handler is attached on each trip-info reply, before the
						// adapter is set, so the first selection triggers the category table.
						Spinner dailyEquipmentList = ((DVIRActivity)context).FindViewById<Spinner> (Resource.Id.dvir_equiplist);
						dailyEquipmentList.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs> (((DVIRActivity)context).dailyEquipmentList_ItemSelected);

						var datasource = new List<EquipmentEx> ();
						var allEquipList = ((GarnebexApplication)((DVIRActivity)context).Application).AllEquipment.Equipment.ToList ();
						// The spinner lists each equipment entry of each job in order, looked up
						// in the full equipment list. First() throws if a job refers to an id that
						// is not in that list.
						if (tripEvent.Jobs != null && tripEvent.Jobs.Length > 0) {
							foreach (var job in tripEvent.Jobs) {
								foreach (var equip in job.EquipmentList.Equipment) {
									var listTempItem = from temp in allEquipList where temp.Id == equip.Id select temp;
									datasource.Add (listTempItem.First ());
								}	
							}
						}

						var adapter = new DVIRActivity.EquipmentsAdapter ((DVIRActivity)context, datasource);
						dailyEquipmentList.Adapter = adapter;

						var activity = (DVIRActivity)context;
						// In read-only mode, the spinner moves to the stored inspection's
						// equipment; the return stops at the first match.
						if (activity.m_Index > -1) {
							var selectedEquipId = activity.m_Inspection[activity.m_Index].EquipmentId;
							var equipCount = dailyEquipmentList.Adapter.Count;
							for (int i = 0; i < equipCount; i++) {
								if (((EquipmentEx)dailyEquipmentList.Adapter.GetItem (i)).Id == selectedEquipId) {
									dailyEquipmentList.SetSelection (i);
									return;
								}
							}
						}
					}
				} else if (intent.Action == "GARNEBEX_EDITTRIP_ALLEQUIPMENTS") {
					var allEquipmentsString = intent.GetStringExtra ("garnebex.edittrip_allequipments");
					var equipmentsReader = new System.Xml.Serialization.XmlSerializer (typeof(QueryEquipmentListEvent));
					var queryEquipmentsEvent = (QueryEquipmentListEvent)equipmentsReader.Deserialize (new System.IO.StringReader (allEquipmentsString));

					// Caches the full equipment list and then sends the same trip-info request as
					// updateEquipList, which completes the chain.
					if (queryEquipmentsEvent.Response == "ACK") {
						((GarnebexApplication)((DVIRActivity)context).Application).AllEquipment = queryEquipmentsEvent;
						string methodString = "<Event Id=\"600\" Tag=\"2\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"> <LogDate>{1}</LogDate></Event>";
						var command = string.Format(methodString, ((GarnebexApplication)((DVIRActivity)context).Application).Channel, ((GarnebexApplication)((DVIRActivity)context).Application).CurrentDate, SecurityElement.Escape(((GarnebexApplication)((DVIRActivity)context).Application).UserID), SecurityElement.Escape(((GarnebexApplication)((DVIRActivity)context).Application).Password));

						var serviceIntent = new Intent ("com.garnebex.logbook.CoreprocessorService");
						serviceIntent.SetPackage (Common.m_pkgCoreProcessor);
						serviceIntent.PutExtra ("extra", command);
						((DVIRActivity)context).StartService (serviceIntent);
					}
				}
			}

		}

	}
}
