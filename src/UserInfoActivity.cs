/*
 * Shows header information for one log date: user details, cycle, odometer and distance figures,
 * and a table of jobs that use a truck. The activity does not load this data itself; it formats
 * XML event requests, sends them as intents to an external core processor service, and fills its
 * views when matching broadcasts reach the nested receiver. Refresh sends the requests for the
 * date in tv_date and runs on create, on resume and whenever that date text changes. Shared state
 * lives on the application object (UserInfo, AllEquipment, CurrentDate) and in m_finish/m_start,
 * which the distance reply sets and the trip reply copies into each new row.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Util;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Security;
using Garnebex;

namespace wlandroidui
{
    [Activity(Label = "Header Information", ScreenOrientation=Android.Content.PM.ScreenOrientation.Landscape)]
    public class UserInfoActivity : Activity
    {
        string m_userID = "";
        string m_password = "";
        string m_date = "";
		/// <summary>
		/// Hold end- and start-of-day odometer text from the latest distance reply; they stay empty
		/// until one arrives, and trip rows copy whatever they hold at the moment a row is built.
		/// </summary>
		string m_finish = "";
		string m_start = "";
        /// <summary>
        /// Falls back to -1 when the launching intent carries no channel extra.
        /// </summary>
        int m_channel = -1;
        /// <summary>
        /// One receiver instance and filter are reused for every register/unregister pair, so the
        /// filter's actions must match the branches in UserInfoReceiver.OnReceive.
        /// </summary>
        private UserInfoReceiver m_receiver;
        private IntentFilter m_intentFilter;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Window features must be requested before SetContentView, or Android throws.
            this.RequestWindowFeature(Android.Views.WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.UserInfo);

            ActionBar.SetDisplayShowHomeEnabled(false);
            // Enables the up arrow, which OnOptionsItemSelected handles as
            // Android.Resource.Id.Home by finishing the activity.
            ActionBar.SetHomeButtonEnabled(true);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            m_userID = Intent.GetStringExtra("garnebex.userId");
            m_password = Intent.GetStringExtra("garnebex.password");
            m_channel = Intent.GetIntExtra("garnebex.channel", -1);
            m_date = Intent.GetStringExtra("garnebex.date");

            TextView dateText = FindViewById<TextView>(Resource.Id.tv_date);
            // The date is assigned before the TextChanged handler is attached, so this first
            // assignment does not trigger Refresh; the explicit Refresh call below covers the
            // initial load.
            dateText.Text = m_date;
            // Refresh reads tv_date directly, so it already sees the new date; CurrentDate is
            // stored afterwards and is later read by the distance reply when it asks for trips.
            dateText.TextChanged += delegate
            {
                Refresh();
                (this.Application as GarnebexApplication).CurrentDate = dateText.Text;
               
            };

            m_receiver = new UserInfoReceiver();
            m_intentFilter = new IntentFilter();
            m_intentFilter.AddAction("GARNEBEX_USERINFO_CYCLE");
            m_intentFilter.AddAction("GARNEBEX_USERINFO_USERINFO");
            m_intentFilter.AddAction("GARNEBEX_DISTANCE");
            m_intentFilter.AddAction("GARNEBEX_TRIPINFO");
            m_intentFilter.AddAction("GARNEBEX_EDITTRIP_ALLEQUIPMENTS");
            m_intentFilter.AddAction("GARNEBEX_EQUIPMENTLIST");
            m_intentFilter.AddAction("GARNEBEX_CODRIVER");
            m_intentFilter.AddAction("GARNEBEX_JOBREFID");

            //if all equip not available query all trips for equips
            var app = this.Application as GarnebexApplication;
            // The equipment catalogue is needed to tell which job equipment is a truck; when it is
            // missing, event 104 is sent, and the GARNEBEX_EDITTRIP_ALLEQUIPMENTS branch stores
            // the reply on the application.
            if (app.AllEquipment == null || app.AllEquipment.Equipment == null)
            {
                string strEvent = @"<Event Id=""104"" Tag=""2"" Channel=""{0}"" UserId=""{1}"" Password=""{2}""/>";
                // SecurityElement.Escape replaces XML special characters in the credentials so a
                // quote or angle bracket cannot break the attribute syntax; the channel number is
                // inserted unescaped.
                strEvent = string.Format(strEvent, app.Channel, SecurityElement.Escape(app.UserID), SecurityElement.Escape(app.Password));

                Intent intent = new Intent("com.garnebex.logbook.CoreprocessorService");
                // Setting the package makes the service intent explicit, which Android requires
                // for StartService on newer platform versions.
                intent.SetPackage(Common.m_pkgCoreProcessor);
                intent.PutExtra("extra", strEvent);
                this.StartService(intent);
            }            

            // NotExported limits delivery to broadcasts from within this app's own process and
            // uid.
            RegisterReceiver(m_receiver, m_intentFilter, ReceiverFlags.NotExported);

            Refresh();

            
        }

        public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.ActionBarMenu_UserInfo, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnPrepareOptionsMenu(Android.Views.IMenu menu)
        {
            return base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
        {
            int id = item.ItemId;
            switch (id)
            {
                case Android.Resource.Id.Home:
                    Finish();
                    return true;
                // Despite its id, this item opens a date picker seeded from tv_date, with dateText
                // handed to the listener.
                case Resource.Id.action_navigate_back:
                    {
                        TextView dateText = FindViewById<TextView>(Resource.Id.tv_date);
                        // Placeholder shown in the error dialog's title if reading the text fails
                        // before dateStr is reassigned.
                        string dateStr = "..";
                        try
                        {
                            // Normalising dashes lets text in either yyyy-MM-dd or yyyy/MM/dd form
                            // reach the parse; text that still does not match throws and lands in
                            // the catch below.
                            dateStr = dateText.Text.Replace('-', '/');
                            DateTime date = DateTime.ParseExact(dateStr, "yyyy/MM/dd",null);
                            // DatePicker months are zero-based, so the parsed month is reduced by
                            // one.
                            DatePickerDialog dateDialog = new DatePickerDialog(this, new DatePickSetListener(dateText), date.Year, date.Month-1, date.Day);
                            dateDialog.DatePicker.SpinnersShown = true;
                            dateDialog.DatePicker.CalendarViewShown = false;
                            // Blocking descendant focus keeps the spinner fields from taking
                            // keyboard input, so the date changes only by spinning.
                            dateDialog.DatePicker.DescendantFocusability = Android.Views.DescendantFocusability.BlockDescendants;
                            DateTime javaStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                            // End of today: midnight tomorrow minus one millisecond, so today can
                            // be picked but no later day.
                            DateTime endDate = DateTime.Today.AddDays(1).AddMilliseconds(-1);
                            TimeSpan ts = endDate - javaStart;
                            // DatePicker limits are milliseconds since the Unix epoch, computed
                            // here from local DateTime values without zone conversion.
                            dateDialog.DatePicker.MaxDate = (long) ts.TotalMilliseconds;
                            // The earliest selectable day is sixty days before the current moment.
                            dateDialog.DatePicker.MinDate = (long) (DateTime.Now.AddDays(-60) - javaStart).TotalMilliseconds;
                            dateDialog.Show();
                        }
                        catch (Exception e)
                        {
                            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
                            // The title shows both the normalised and the raw text, so a failed
                            // parse can be traced.
                            dialog.SetTitle(string.Format("F:{0}; O: {1}",dateStr,dateText.Text));
                            dialog.Show();
                        }
                    }                    
                    return true;
                case Resource.Id.action_edit_trip:
                    {
                        // Opened without extras, unlike a table row click, which passes the job's
                        // details.
                        Intent intent = new Intent(this, typeof(EditTripInfoActivity));
                        StartActivity(intent);
                    }                    
                    return true;
                default:
                    return base.OnOptionsItemSelected(item);
            }


        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pairs with the registration in OnResume; broadcasts arriving while paused are not
            // delivered to this receiver.
            UnregisterReceiver(m_receiver);
        }

        protected override void OnResume()
        {
            base.OnResume();
            RegisterReceiver(m_receiver, m_intentFilter, ReceiverFlags.NotExported);
            // Re-registers and reloads every figure, so returning from another activity such as
            // the trip editor shows current data.
            Refresh();
        }

        /// <summary>
        /// Sends every data request for the current date: user info only when none is cached, then
        /// events 205, 209, 607, 605 and 611. Each request is a separate StartService call, and
        /// results arrive later as broadcasts handled by UserInfoReceiver.
        /// </summary>
        void Refresh()
        {
            // A cached UserInfo fills the header immediately; otherwise a request is sent, and the
            // GARNEBEX_USERINFO_USERINFO branch caches the reply and fills the same views.
            if ((Application as GarnebexApplication).UserInfo != null)
            {
                FindViewById<TextView>(Resource.Id.tv_branch).Text = (Application as GarnebexApplication).UserInfo.Branch;
                FindViewById<TextView>(Resource.Id.tv_homeTerminal).Text =
                    (Application as GarnebexApplication).UserInfo.Address
                    + (Application as GarnebexApplication).UserInfo.HomeTerminal;
                FindViewById<TextView>(Resource.Id.tv_userName).Text = (Application as GarnebexApplication).UserInfo.Name;
                // Abbreviation throws for a time zone name outside its four known entries.
                FindViewById<TextView>(Resource.Id.tv_timezone).Text = TimeZoneHelper.Abbreviation((Application as GarnebexApplication).UserInfo.TimeZone);
            }
            else
            {
                new wlandroidui.CoreProcessCommand(this)
                { Channel = (Application as GarnebexApplication).Channel, UserID = (Application as GarnebexApplication).UserID, Password = (Application as GarnebexApplication).Password, EventID = CoreProcessorEventID.Task_GetCurrentUserInfo }
                .Send();
            }

            // Unlike the dated requests below, event 205 carries no log date and is sent on every
            // refresh.
            string strEvent = @"<Event Id=""205"" Tag=""2"" Channel=""{0}"" UserId=""{1}"" Password=""{2}""/>";
            strEvent = string.Format(strEvent, (Application as GarnebexApplication).Channel, SecurityElement.Escape((Application as GarnebexApplication).UserID), SecurityElement.Escape((Application as GarnebexApplication).Password));

            Intent intent = new Intent("com.garnebex.logbook.CoreprocessorService");
            intent.SetPackage(Common.m_pkgCoreProcessor);
            intent.PutExtra("extra", strEvent);
            this.StartService(intent);

            // One date is read up front so the four dated requests all ask about the same day.
            string strDate = FindViewById<TextView>(Resource.Id.tv_date).Text;

            //1. cycle available
            string strCycle = @"<Event Id=""209"" Tag=""2"" Channel=""{0}"" UserId=""{2}"" Password=""{3}""> <LogDate>{1}</LogDate></Event>";
            // Placeholders are out of order: {1} is the log date, inserted unescaped into the
            // element body, and {2}/{3} are the escaped credentials.
            strCycle = string.Format(strCycle, (Application as GarnebexApplication).Channel, strDate, SecurityElement.Escape((Application as GarnebexApplication).UserID), SecurityElement.Escape((Application as GarnebexApplication).Password));
            Intent intentCycle = new Intent("com.garnebex.logbook.CoreprocessorService");
            intentCycle.SetPackage(Common.m_pkgCoreProcessor);
            intentCycle.PutExtra("extra", strCycle);
            this.StartService(intentCycle);

            //2. odometer
            string strDistance = @"<Event Id=""607"" Tag=""2"" Channel=""{0}"" UserId=""{2}"" Password=""{3}""> <LogDate>{1}</LogDate></Event>";
            // Same template shape as the cycle request, with event 607 for the odometer figures.
            strDistance = string.Format(strDistance, (Application as GarnebexApplication).Channel, strDate, SecurityElement.Escape((Application as GarnebexApplication).UserID), SecurityElement.Escape((Application as GarnebexApplication).Password));
            Intent intentDistance = new Intent("com.garnebex.logbook.CoreprocessorService");
            intentDistance.SetPackage(Common.m_pkgCoreProcessor);
            intentDistance.PutExtra("extra", strDistance);
            this.StartService(intentDistance);

            //3. odometer 2
            string strEstimatedDistance = @"<Event Id=""605"" Tag=""2"" Channel=""{0}"" UserId=""{2}"" Password=""{3}""> <LogDate>{1}</LogDate></Event>";
            // Event 605, formatted the same way for the same date.
            strEstimatedDistance = string.Format(strEstimatedDistance, (Application as GarnebexApplication).Channel, strDate, SecurityElement.Escape((Application as GarnebexApplication).UserID), SecurityElement.Escape((Application as GarnebexApplication).Password));
            Intent intentEstimatedDistance = new Intent("com.garnebex.logbook.CoreprocessorService");
            intentEstimatedDistance.SetPackage(Common.m_pkgCoreProcessor);
            intentEstimatedDistance.PutExtra("extra", strEstimatedDistance);
            this.StartService(intentEstimatedDistance);

            //4. trip info
            string strTripInfo = @"<Event Id=""611"" Tag=""2"" Channel=""{0}"" UserId=""{2}"" Password=""{3}""> <LogDate>{1}</LogDate></Event>";
            // Event 611, formatted the same way for the same date.
            strTripInfo = string.Format(strTripInfo, (Application as GarnebexApplication).Channel, strDate, SecurityElement.Escape((Application as GarnebexApplication).UserID), SecurityElement.Escape((Application as GarnebexApplication).Password));
            Intent intentTripInfo = new Intent("com.garnebex.logbook.CoreprocessorService");
            intentTripInfo.SetPackage(Common.m_pkgCoreProcessor);
            intentTripInfo.PutExtra("extra", strTripInfo);
            this.StartService(intentTripInfo);

        }

        /// <summary>
        /// Parses each broadcast's XML extra into the matching event type and acts only when
        /// Response is "ACK". Its casts of context to UserInfoActivity rely on the receiver having
        /// been registered by this activity, since the registering context is the one passed in.
        /// </summary>
        private class UserInfoReceiver : BroadcastReceiver
        {
            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action == "GARNEBEX_USERINFO_CYCLE")
                {
                    string strCycles = intent.GetStringExtra("garnebex.userinfo_cycles");
                    XmlSerializer serializer = new XmlSerializer(typeof(CyclesAvailableEvent));
                    CyclesAvailableEvent cycles = (CyclesAvailableEvent)serializer.Deserialize(new StringReader(strCycles));

                    // Only the first cycle's description is shown.
                    if (cycles.Response == "ACK")
                    {
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_cycle).Text = cycles.Cycle[0].Desc;
                    }

                }

                else if (intent.Action == "GARNEBEX_USERINFO_USERINFO")
                {
                    string strCurrentUserInfo = intent.GetStringExtra("garnebex.userInfo");
                    XmlSerializer serializer = new XmlSerializer(typeof(CurrentUserInfoEvent));
                    CurrentUserInfoEvent userInfo = (CurrentUserInfoEvent)serializer.Deserialize(new StringReader(strCurrentUserInfo));
                    // Caching the reply on the application lets later Refresh calls fill the
                    // header without sending another request.
                    if (userInfo.Response == "ACK")
                    {
                        (context.Application as GarnebexApplication).UserInfo = userInfo;

                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_branch).Text = (context.Application as GarnebexApplication).UserInfo.Branch;
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_homeTerminal).Text =
                            (context.Application as GarnebexApplication).UserInfo.Address
                            + (context.Application as GarnebexApplication).UserInfo.HomeTerminal;
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_userName).Text = (context.Application as GarnebexApplication).UserInfo.Name;
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_timezone).Text = TimeZoneHelper.Abbreviation((context.Application as GarnebexApplication).UserInfo.TimeZone);
                    }
                }

                else if (intent.Action == "GARNEBEX_TRIPINFO")
                {
                    // Rebuilds the jobs table from scratch for each trip reply and summarises
                    // refs, co-drivers and equipment into three labels.
                    string strAllTrips = intent.GetStringExtra("garnebex.tripinfo");
                    XmlSerializer serializer = new XmlSerializer(typeof(TripEvent));
                    TripEvent allTrips = (TripEvent)serializer.Deserialize(new StringReader(strAllTrips));
                    if (allTrips.Response == "ACK")
                    {
                        string jobRefs = "";
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_coDriver).Text = "";

                        // Density converts the dp column widths to pixels with rounding; at
                        // density 2.0, 88dp gives (int)(176 + 0.5) = 176 px.
                        float pxDen = context.Resources.DisplayMetrics.Density;
                        TableLayout jobsTable = (context as UserInfoActivity).FindViewById<TableLayout>(Resource.Id.tl_jobsTable);
                        int count = jobsTable.ChildCount;
                        // Row 0 is the header and is kept; removing index 1 count-1 times clears
                        // every data row, so four children lead to three removals and leave only
                        // the header.
                        for (int i = 1; i < count; i++)
                        {
                            jobsTable.RemoveViewAt(1);
                        }

                        string coDrivers = "";
                        string equipment = "";
                        // With no jobs, the table stays empty and the three labels are set to
                        // empty strings.
                        if (allTrips.Jobs != null && allTrips.Jobs.Length > 0)
                        {
                            int jobCount = allTrips.Jobs.Length;

                            // Counts rows actually added, so each new row goes right after the
                            // header and the rows before it, keeping job order.
                            int count_truck = 0;
                            for (int i = 0; i < jobCount; i++)
                            {
                                // These layout params are applied only to the truck column.
                                TableRow.LayoutParams lp = new TableRow.LayoutParams(TableRow.LayoutParams.MatchParent,
                                    TableRow.LayoutParams.MatchParent, 1);

                                TableRow row = new TableRow(context);

                                if (allTrips.Jobs[i].RefId != null && allTrips.Jobs[i].RefId != "")
                                {
                                    // Refs and co-drivers are each terminated by ';', so two refs
                                    // A and B give "A;B;".
                                    jobRefs += allTrips.Jobs[i].RefId + ";";
                                }
                                if (allTrips.Jobs[i].CoDriver != null && allTrips.Jobs[i].CoDriver != "")
                                {
                                    coDrivers += allTrips.Jobs[i].CoDriver + ";";
                                }
                                string truck = "";

                                // A new list per job; the row's click handler captures it and
                                // passes the matched equipment ids to the editor.
                                List<string> equipIDList = new List<string>();

                                // Without the catalogue, nothing matches, truck stays empty and
                                // the job gets no table row.
                                if (allTrips.Jobs[i].EquipmentList != null && allTrips.Jobs[i].EquipmentList.Equipment != null && (context.Application as GarnebexApplication).AllEquipment != null)
                                {
                                    foreach (var each in allTrips.Jobs[i].EquipmentList.Equipment)
                                    {
                                        var allEquipment = (context.Application as GarnebexApplication).AllEquipment;
                                        foreach (var eachFromAll in allEquipment.Equipment)
                                        {
                                            // Each job item is compared by Id against every
                                            // catalogue entry, so a duplicate id in the catalogue
                                            // is added once per copy.
                                            if (each.Id == eachFromAll.Id)
                                            {
                                                equipIDList.Add(eachFromAll.Id);
                                                equipment += (eachFromAll.Type + " " + eachFromAll.Desc) + ';';
                                                // Only these two types count as a truck; when a job
                                                // has several, the last match wins.
                                                if (eachFromAll.Type == "Truck" || eachFromAll.Type == "Utility Vehicle")
                                                {
                                                    truck = eachFromAll.Type + " " + eachFromAll.Desc + "; ";
                                                }
                                            }
                                        }
                                    }
                                    // Separates jobs' equipment with newlines but adds none after
                                    // the last job; jobs that skip the branch above add no line.
                                    if (i < jobCount - 1)
                                    {
                                        equipment += "\n";
                                    }
                                }

                                // Jobs without a truck still contribute their refs, co-drivers and
                                // equipment above, but get no row.
                                if (truck == "")
                                    continue;
                                {
                                    TextView tv_truck_type = new TextView(context);
                                    tv_truck_type.Text = truck;
                                    tv_truck_type.LayoutParameters = lp;
                                    tv_truck_type.SetTextAppearance(context, Android.Resource.Style.TextAppearanceSmall);
                                    tv_truck_type.Gravity = Android.Views.GravityFlags.Center;
                                    // Fixing min and max to the same value gives every row
                                    // identical column widths so they line up under the header.
                                    tv_truck_type.SetMinWidth((int)(140.0f * pxDen + 0.5f));
                                    tv_truck_type.SetMaxWidth((int)(140.0f * pxDen + 0.5f));
                                    row.AddView(tv_truck_type, 0);

                                    TextView tv_finish = new TextView(context);
                                    // Copies the end-of-day reading at build time; it is empty if
                                    // no distance reply has arrived yet.
                                    tv_finish.Text = ((UserInfoActivity)context).m_finish;
                                    tv_finish.SetTextAppearance(context, Android.Resource.Style.TextAppearanceSmall);
                                    tv_finish.Gravity = Android.Views.GravityFlags.Center;
                                    tv_finish.SetMinWidth((int)(88.0f * pxDen + 0.5f));
                                    tv_finish.SetMaxWidth((int)(88.0f * pxDen + 0.5f));
                                    row.AddView(tv_finish, 1);

                                    TextView tv_start = new TextView(context);
                                    tv_start.Text = ((UserInfoActivity)context).m_start;
                                    tv_start.SetTextAppearance(context, Android.Resource.Style.TextAppearanceSmall);
                                    tv_start.Gravity = Android.Views.GravityFlags.Center;
                                    tv_start.SetMinWidth((int)(88.0f * pxDen + 0.5f));
                                    tv_start.SetMaxWidth((int)(88.0f * pxDen + 0.5f));
                                    row.AddView(tv_start, 2);

                                    TextView tv_eldtimebreak = new TextView(context);
                                    // Columns 3 and 4 always show a dash.
                                    tv_eldtimebreak.Text = "-";
                                    tv_eldtimebreak.SetTextAppearance(context, Android.Resource.Style.TextAppearanceSmall);
                                    tv_eldtimebreak.Gravity = Android.Views.GravityFlags.Center;
                                    tv_eldtimebreak.SetMinWidth((int)(88.0f * pxDen + 0.5f));
                                    tv_eldtimebreak.SetMaxWidth((int)(88.0f * pxDen + 0.5f));
                                    row.AddView(tv_eldtimebreak, 3);

                                    TextView tv_equip_type = new TextView(context);
                                    tv_equip_type.Text = "-";
                                    tv_equip_type.SetTextAppearance(context, Android.Resource.Style.TextAppearanceSmall);
                                    tv_equip_type.Gravity = Android.Views.GravityFlags.Center;
                                    tv_equip_type.SetMinWidth((int)(88.0f * pxDen + 0.5f));
                                    tv_equip_type.SetMaxWidth((int)(88.0f * pxDen + 0.5f));
                                    row.AddView(tv_equip_type, 4);

                                    row.Click += delegate
                                    {
                                        Intent editIntent = new Intent(context, typeof(EditTripInfoActivity));
                                        // row.Id is set to the job index below and read only when
                                        // clicked, so it indexes back into the captured
                                        // allTrips.Jobs.
                                        editIntent.PutExtra("garnebex.jobRef", allTrips.Jobs[row.Id].RefId);
                                        editIntent.PutExtra("garnebex.coDriver", allTrips.Jobs[row.Id].CoDriver);
                                        editIntent.PutStringArrayListExtra("garnebex.equipments", equipIDList);
                                        editIntent.PutExtra("garnebex.jobID", allTrips.Jobs[row.Id].JobId);
                                        context.StartActivity(editIntent);
                                    };
                                    row.Id = i;
                                    row.SetBackgroundResource(Resource.Drawable.table_bg);
                                    // Pre-increment places the first truck row at index 1,
                                    // directly under the header.
                                    jobsTable.AddView(row, ++count_truck);
                                }

                            }
                        }


                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_jobRef).Text = jobRefs;
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_equipment).Text = equipment;
                        (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_coDriver).Text = coDrivers;
                    }
                }

                else if (intent.Action == "GARNEBEX_DISTANCE")
                {
                    string strDistance = intent.GetStringExtra("garnebex.grid_distance");
                    XmlSerializer serializer = new XmlSerializer(typeof(DistanceEvent));
                    DistanceEvent distance = (DistanceEvent)serializer.Deserialize(new StringReader(strDistance));
                    // Odometer readings are stored for trip rows built later; the distance and
                    // personal-usage values go straight to their labels.
                    if (distance.Response == "ACK")
                    {
						(context as UserInfoActivity).m_finish = distance.EndOfDayOdometer.Value.ToString();
						(context as UserInfoActivity).m_start = distance.StartOfDayOdometer.Value.ToString();
						
						//UI
						TextView tv_touch_total = (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_touch_total);
						tv_touch_total.Text = distance.DistanceTravelled.Value.ToString();
						
						TextView tv_touch_person = (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_touch_person);
						tv_touch_person.Text = distance.PersonalUsage.Used.Value.ToString();

                        //query - all trip info of today
                        string strTripInfo = @" <Event Id=""600"" Tag=""2"" Channel=""{0}""  UserId=""{2}"" Password=""{3}"">  <LogDate>{1}</LogDate></Event>";
                        // This request uses the application's CurrentDate rather than tv_date, so
                        // it follows the last date stored by the TextChanged handler.
                        strTripInfo = string.Format(strTripInfo, (context.Application as GarnebexApplication).Channel, (context.Application as GarnebexApplication).CurrentDate, SecurityElement.Escape((context.Application as GarnebexApplication).UserID), SecurityElement.Escape((context.Application as GarnebexApplication).Password));
                        Intent intentTripInfo = new Intent("com.garnebex.logbook.CoreprocessorService");
                        intentTripInfo.SetPackage(Common.m_pkgCoreProcessor);
                        intentTripInfo.PutExtra("extra", strTripInfo);
                        context.StartService(intentTripInfo);
                    }

                }

                else if (intent.Action == "GARNEBEX_EDITTRIP_ALLEQUIPMENTS")
                {
                    string strAllEquip = intent.GetStringExtra("garnebex.edittrip_allequipments");
                    XmlSerializer serializer = new XmlSerializer(typeof(QueryEquipmentListEvent));
                    QueryEquipmentListEvent allEquip = (QueryEquipmentListEvent)serializer.Deserialize(new StringReader(strAllEquip));
                    // The catalogue is stored only when it has entries, and then the trips for the
                    // shown date are requested again so rows can be rebuilt with truck matches.
                    if (allEquip.Response == "ACK" && allEquip.Equipment != null)
                    {
                        (context.Application as GarnebexApplication).AllEquipment = allEquip;
                        //query all trips for all equipments
                        string strDate = (context as UserInfoActivity).FindViewById<TextView>(Resource.Id.tv_date).Text;

                        string strTripInfo = @" <Event Id=""600"" Tag=""2"" Channel=""{0}""  UserId=""{2}"" Password=""{3}"">  <LogDate>{1}</LogDate></Event>";
                        strTripInfo = string.Format(strTripInfo, (context.Application as GarnebexApplication).Channel, strDate, SecurityElement.Escape((context.Application as GarnebexApplication).UserID), SecurityElement.Escape((context.Application as GarnebexApplication).Password));
                        Intent intentTripInfo = new Intent("com.garnebex.logbook.CoreprocessorService");
                        intentTripInfo.SetPackage(Common.m_pkgCoreProcessor);
                        intentTripInfo.PutExtra("extra", strTripInfo);
                        context.StartService(intentTripInfo);
                    }
                }

                else if (intent.Action == "GARNEBEX_EQUIPMENTLIST")
                {
                    string strEquip = intent.GetStringExtra("garnebex.equipmentlist");
                    XmlSerializer serializer = new XmlSerializer(typeof(GetEquipmentEvent));
                    GetEquipmentEvent equip = (GetEquipmentEvent)serializer.Deserialize(new StringReader(strEquip));
                    if (equip.Response == "ACK")
                    { }

                }
                else if (intent.Action == "GARNEBEX_CODRIVER")
                {
                    string strCoDriver = intent.GetStringExtra("garnebex.codriver");
                }
                else if (intent.Action == "GARNEBEX_JOBREFID")
                {
                    string strJobRefId = intent.GetStringExtra("garnebex.jobrefid");
                }
            }

        }

    }
}
