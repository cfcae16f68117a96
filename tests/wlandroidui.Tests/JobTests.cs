// One test for each job the app does, driven on the device stand-in as the start command joins them.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Host;
using Android.Widget;
using wlandroidui;
using Xunit;

namespace wlandroidui.Tests
{
	/// <summary>
	/// Each test boots its own Device with Program.Boot, sends it text commands and checks what
	/// comes back: the command output, d.Output, d.Screen() and the views of the top activity,
	/// d.Top.
	/// </summary>
	public class JobTests
	{
		/// <summary>
		/// Package is the name that App and d.Launch use to find this app's application object, and
		/// RuleTests checks that app broadcasts carry it.
		/// </summary>
		internal const string Package = "com.garnebex.logbook";
		/// <summary>
		/// Day(0) is evaluated once, when the class is first used, so every test compares against
		/// the date at that moment.
		/// </summary>
		internal static readonly string Today = Day (0);
		/// <summary>
		/// Trip opens DVIR while no vehicle is set, accepts the warning, ticks equipment rows 0 and
		/// 2 and saves. Job14 prefixes these commands so that its second DVIR menu tap gets
		/// through.
		/// </summary>
		internal static readonly string[] Trip = { "menu action_logbook_DVIR", "dialog ok", "row editTrip_equipments 0", "row editTrip_equipments 2", "tap editTrip_btnSave" };

		/// <summary>
		/// The invariant culture keeps the separator as '/' in any current culture. This matches
		/// how the screens print tv_Date. For example, offset -1 gives yesterday in yyyy/MM/dd
		/// form.
		/// </summary>
		internal static string Day (int offset) => DateTime.Today.AddDays (offset).ToString ("yyyy/MM/dd", CultureInfo.InvariantCulture);

		// Boots the device with the core, logs the seed driver in, then runs the given commands.
		internal static Device LoggedIn (params string[] more)
		{
			Device d = Program.Boot (true);
			// driver1 is the seed account. Job04 shows that this login ends with GridActivity
			// alone on the stack.
			Run (d, "tap Main_btnLogin", "type Login_userId driver1", "type Login_password pass1", "tap Login_btnLogin");
			// The extra commands run after login, so each caller starts from the daily grid.
			Run (d, more);
			return d;
		}

		/// <summary>
		/// Select is lazy, and string.Concat enumerates it in order. So each command runs once, in
		/// sequence, and the outputs are joined, letting a test assert on the output of a whole
		/// sequence.
		/// </summary>
		internal static string Run (Device d, params string[] commands) => string.Concat (commands.Select (d.Run));
		/// <summary>
		/// The view is looked up on the current top activity, so the id must exist on whichever
		/// screen is showing.
		/// </summary>
		internal static string Text (Device d, int id) => d.Top.FindViewById<TextView> (id).Text;
		/// <summary>
		/// CompoundButton covers both the duty radio buttons and check boxes.
		/// </summary>
		internal static bool Checked (Device d, int id) => d.Top.FindViewById<CompoundButton> (id).Checked;
		/// <summary>
		/// The cast exposes application state such as Channel, CurrentDate and AllStopActions.
		/// </summary>
		internal static GarnebexApplication App (Device d) => (GarnebexApplication)d.GetApplication (Package);

		[Fact]
		public void Job01_Start_LoginOpensOnlyWithCore ()
		{
			Device d = Program.Boot (true);
			Assert.StartsWith ("activity MainActivity \"Garnebex Wireless Logbook\"", d.Screen ());
			d.Run ("tap Main_btnLogin");
			Assert.IsType<LoginActivity> (d.Top);

			Device bare = Program.Boot (false);
			// Without the core, login is refused with a toast and the main screen stays on top.
			Assert.Contains ("toast: This app requires Garnebex Core Processor. Please download it.", bare.Run ("tap Main_btnLogin"));
			Assert.IsType<MainActivity> (bare.Top);
		}

		[Fact]
		public void Job02_LocationCheck_WarnsWithGpsOffAndStartsGpsServiceWithGpsOn ()
		{
			Device d = Program.Boot (true);
			// Before any login, a position fix is sent as request 400 on channel 0.
			Assert.Contains ("request 400 on channel 0", d.Run ("fix 45.5 -73.6"));
			// The location warning appears when login is cancelled back to the main screen while
			// GPS is off.
			string warning = Run (d, "gps off", "tap Main_btnLogin", "tap Login_btnCancel");
			Assert.Contains ("dialog: Warning: Please turn on the location service. Or press Cancel to exit. [OK] [Cancel]", warning);
			// OK opens the location settings and leaves the main screen in place.
			Assert.Contains ("opened android.settings.LOCATION_SOURCE_SETTINGS", d.Run ("dialog ok"));
			Assert.IsType<MainActivity> (d.Top);
			// Cancel on the same warning closes the app, which leaves no top activity.
			Assert.Contains ("app closed", Run (d, "tap Main_btnLogin", "tap Login_btnCancel", "dialog cancel"));
			Assert.Null (d.Top);
		}

		[Fact]
		public void Job03_PositionReports_ReachCoreOnDriversChannel ()
		{
			Device d = LoggedIn ();
			// A positive channel shows the core has assigned one during login.
			Assert.True (App (d).Channel > 0);
			// Once logged in, the same report goes on the driver's channel, with the coordinates
			// as typed.
			Assert.Contains ($"I/CoreProcessor: request 400 on channel {App (d).Channel}: position 45.5, -73.6", d.Run ("fix 45.5 -73.6"));

			// a device whose language writes decimals with a comma
			CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone ();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			CultureInfo.CurrentCulture = comma;
			try {
				// The report must still print 45.25 with a dot, so the numbers reach the core the
				// same way whatever the device's language.
				Assert.Contains ("position 45.25, -73.5", d.Run ("fix 45.25 -73.5"));
			} finally {
				// The previous culture is restored even if the assertion fails, so later tests on
				// this thread keep their formatting.
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void Job04_Login_OpensGridWithTaskClearedAndRemembersUser ()
		{
			Device d = LoggedIn ();
			// Request 1 asks for a connection before any channel exists, hence -1. Request 200,
			// the login, then goes on the assigned channel.
			Assert.Contains ("request 1 on channel -1", d.Output);
			Assert.Contains ($"request 200 on channel {App (d).Channel}", d.Output);
			// Only the grid is left on the stack, so login cleared the earlier screens.
			Assert.Equal (new[] { "GridActivity" }, d.Activities.Select (a => a.GetType ().Name));
			Assert.DoesNotContain ("leaked", d.Output);

			// Back with OK quits. Relaunching and opening login then shows the remembered user id.
			Run (d, "back", "dialog ok");
			d.Launch (Package);
			d.Run ("tap Main_btnLogin");
			Assert.Equal ("driver1", Text (d, Resource.Id.Login_userId));
			d.Run ("tap Login_btnCancel");
			Assert.IsType<MainActivity> (d.Top);

			// a password with characters that XML escapes reaches the core from every screen
			Device d2 = Program.Boot (true);
			// This password holds &, ", < and >, which must be escaped in the XML sent to the
			// core. Opening the driver's info proves the core accepted it.
			Run (d2, "tap Main_btnLogin", "type Login_userId driver2", "type Login_password p&ss\"<2>", "tap Login_btnLogin", "menu action_logbook_userInfo");
			Assert.Equal ("Ann Lee", Text (d2, Resource.Id.tv_userName));
			Assert.Equal ("USA 60 hour / 7 day", Text (d2, Resource.Id.tv_cycle));
			// Each of these screens sends its own request with the same credentials. No NAK in the
			// output means none was refused.
			Run (d2, "back", "menu action_logbook_remark", "back", "menu action_logbook_inspectionToken");
			Assert.Matches (@"^\d{6}$", Text (d2, Resource.Id.txtToken));
			Assert.DoesNotContain ("NAK", d2.Output);
		}

		[Fact]
		public void Job05_DailyLogGrid_ShowsTodaysLogAndAvailableHours ()
		{
			Device d = LoggedIn ();
			Assert.Contains ("toast: You have 2 unsigned logs", d.Output);
			string screen = d.Screen ();
			// Eleven hours is the driving time left on a fresh day, the same figure Job09 shows on
			// its driving row.
			Assert.StartsWith ("activity GridActivity \"Available Hours Today: 11:00\"", screen);
			Assert.Equal (Today, Text (d, Resource.Id.tv_Date));
			// The day opens with a segment on row 3.5 starting at hour 0, the row that Job06 also
			// starts yesterday on.
			Assert.Matches (@"series: 0,3\.5 [\d.]+,3\.5 \|\s", screen);
			// The backreference makes the label at 0 equal the total of row 3.5, while rows 0.5,
			// 1.5 and 2.5 stay at 0.
			Assert.Matches (@"axis Right: 0=([\d.]+); 0\.5=0; 1\.5=0; 2\.5=0; 3\.5=\1; 4=Total Hours", screen);
			Assert.True (Checked (d, Resource.Id.offDuty));
			Assert.Contains ("iv_gpsflag ImageView [satellite_active]", screen);
			Assert.Contains ("iv_dataflag ImageView [network3g]", screen);

			// The About round trip sends the grid away and back, and the flags are checked after
			// that return.
			Run (d, "gps off", "net off", "menu action_logbook_about", "back");
			Assert.Contains ("iv_gpsflag ImageView [satellite_error]", d.Screen ());
			Assert.Contains ("iv_dataflag ImageView [network3goff]", d.Screen ());
		}

		[Fact]
		public void Job06_DateNavigation_ReloadsEachDay ()
		{
			Device d = LoggedIn ();
			// Forward is disabled on today, so the grid never moves past the current day.
			Assert.False (d.Top.FindViewById<ImageButton> (Resource.Id.btn_Forward).Enabled);
			// Each day change reloads the logs with request 204.
			Assert.Contains ("request 204", d.Run ("tap btn_Back"));
			Assert.Equal (Day (-1), Text (d, Resource.Id.tv_Date));
			// Yesterday: row 3.5 from 0 to 7, row 0.5 from 7 to 7.5, then row 1.5 from 7.5 to
			// 12.5.
			Assert.Contains ("series: 0,3.5 7,3.5 | 7,0.5 7.5,0.5 | 7.5,1.5 12.5,1.5 |", d.Screen ());
			d.Run ("tap btn_Forward");
			Assert.Equal (Today, Text (d, Resource.Id.tv_Date));
			Assert.False (d.Top.FindViewById<ImageButton> (Resource.Id.btn_Forward).Enabled);

			Assert.Contains ("dialog: date picker " + Today, d.Run ("tap tv_Date"));
			// Picking a date from the picker reloads like the arrows do, here three days back.
			// That day already carries a signature time.
			Assert.Contains ("request 204", d.Run ("date " + Day (-3)));
			Assert.Equal ("Signed at " + Day (-3) + " 21:30:00", Text (d, Resource.Id.tv_SignedTime));
			// A future date is not taken, so the grid stays on today.
			Run (d, "tap tv_Date", "date " + Day (5));
			Assert.Equal (Today, Text (d, Resource.Id.tv_Date));
		}

		[Fact]
		public void Job07_DutyStatusChange_RecordsStateAndWarnsDrivingWithoutEquipment ()
		{
			// A duty button opens the edit screen for that state. Back returns without saving.
			Device d = LoggedIn ("tap sleeper");
			Assert.Equal ("Sleeper", Text (d, Resource.Id.editDuty_state));
			Run (d, "back", "tap offDuty");
			Assert.Equal ("Off Duty", Text (d, Resource.Id.editDuty_state));
			Run (d, "back", "tap onDuty");
			Assert.Equal ("On Duty", Text (d, Resource.Id.editDuty_state));
			// The odometer is prefilled with the last recorded value. RuleTests shows that
			// entering a lower one is refused.
			Assert.Equal ("122360", Text (d, Resource.Id.editDuty_odometer));
			// Saving sends request 202 and returns to the grid. On Duty is now checked, with a
			// segment on row 0.5.
			Assert.Contains ("request 202", d.Run ("tap editDuty_btnSave"));
			Assert.IsType<GridActivity> (d.Top);
			Assert.True (Checked (d, Resource.Id.onDuty));
			Assert.Matches (@"series: [^\n]*,0\.5 ", d.Screen ());

			// Driving with no equipment set asks first. Cancel reloads the grid with 204, while OK
			// opens trip editing.
			Assert.Contains ("dialog: Warning: No vehicle selected. Are you going to select vehicles? [OK] [Cancel]", d.Run ("tap driving"));
			Assert.Contains ("request 204", d.Run ("dialog cancel"));
			Assert.IsType<GridActivity> (d.Top);
			Run (d, "tap driving", "dialog ok");
			Assert.IsType<EditTripInfoActivity> (d.Top);
		}

		[Fact]
		public void Job08_TripInfo_SavedTripShowsOnHeaderAndLetsDrivingAndDvirThrough ()
		{
			Device d = LoggedIn ("tap driving", "dialog ok", "type editTrip_jobRef J-77", "type editTrip_coDriver Ann", "row editTrip_equipments 0", "row editTrip_equipments 2");
			// Saving the trip sends request 105.
			Assert.Contains ("request 105", d.Run ("tap editTrip_btnSave"));
			Assert.IsType<GridActivity> (d.Top);
			// With equipment set, driving opens the duty edit without the warning.
			d.Run ("tap driving");
			Assert.Equal ("Driving", Text (d, Resource.Id.editDuty_state));
			// The DVIR list now opens directly too.
			Run (d, "back", "menu action_logbook_DVIR");
			Assert.IsType<DVIRListActivity> (d.Top);
			Run (d, "back", "menu action_logbook_userInfo");
			// The header ends each job, co-driver and equipment value with ';'.
			Assert.Equal ("J-77;", Text (d, Resource.Id.tv_jobRef));
			Assert.Equal ("Ann;", Text (d, Resource.Id.tv_coDriver));
			Assert.Equal ("Truck Tractor 101;Trailer Dry van 5301;", Text (d, Resource.Id.tv_equipment));
			d.Run ("menu action_edit_trip");
			Assert.IsType<EditTripInfoActivity> (d.Top);
		}

		[Fact]
		public void Job09_HoursAvailable_RowPerRule ()
		{
			// Menu home on the grid opens the hours-available screen.
			string screen = LoggedIn ("menu home").Screen ();
			Assert.StartsWith ("activity HoursAvailableActivity", screen);
			Assert.Contains ("row 2: Driving | 0:00 | 11:00", screen);
			Assert.Contains ("row 3: On Duty | 0:00 | 14:00", screen);
			// The cycle row shows 46:00 used and 24:00 left, which sum to 70, the 70-hour cycle
			// shown in Job11.
			Assert.Contains ("row 4: Cycle | 46:00 | 24:00", screen);
		}

		[Fact]
		public void Job10_Recap_FourteenDaysNewestFirst ()
		{
			Device d = LoggedIn ("menu action_logbook_recap");
			string screen = d.Screen ();
			// Cumulative hours add up from the oldest day: row 2 has 37:00, yesterday adds 9:00 to
			// make 46:00, and today adds 0:00, keeping 46:00.
			Assert.Contains ($"row 0: {Today} | USA 70 hour / 8 day | 46:00 | 0:00 | No", screen);
			Assert.Contains ($"row 1: {Day (-1)} | USA 70 hour / 8 day | 46:00 | 9:00 | No", screen);
			Assert.Contains ($"row 2: {Day (-2)} | USA 70 hour / 8 day | 37:00 | 8:30 | Yes", screen);
			// Fourteen rows, 0 to 13, newest first. Days with no cycle show '-'.
			Assert.Contains ($"row 13: {Day (-13)} | - | 0:00 | 0:00 | No", screen);
			Assert.DoesNotContain ("row 14:", screen);
			Assert.DoesNotContain ("leaked", d.Run ("back"));
		}

		[Fact]
		public void Job11_HeaderInformation_ShowsDriverDistanceAndJobs ()
		{
			Device d = LoggedIn ("menu action_logbook_userInfo");
			Assert.Equal ("John Carter", Text (d, Resource.Id.tv_userName));
			Assert.Equal ("Columbus Branch", Text (d, Resource.Id.tv_branch));
			Assert.Equal ("250 Harbor Rd, Columbus, OH Terminal 4", Text (d, Resource.Id.tv_homeTerminal));
			Assert.Equal ("EST", Text (d, Resource.Id.tv_timezone));
			Assert.Equal ("USA 70 hour / 8 day", Text (d, Resource.Id.tv_cycle));

			// Two days back, row 1 runs from odometer 121462 to 121880.
			Run (d, "menu action_navigate_back", "date " + Day (-2));
			Assert.Equal (Day (-2), Text (d, Resource.Id.tv_date));
			// 121880 - 121462 = 418, the total distance of the day.
			Assert.Equal ("418", Text (d, Resource.Id.tv_touch_total));
			Assert.Equal ("0", Text (d, Resource.Id.tv_touch_person));
			Assert.Contains ("row 1: Truck Tractor 101;  | 121880 | 121462 | - | -", d.Screen ());
			Assert.Equal ("JOB-1001;", Text (d, Resource.Id.tv_jobRef));
			Assert.Equal ("Truck Tractor 101;Trailer Dry van 5301;", Text (d, Resource.Id.tv_equipment));
			Assert.Equal ("Mike Ross;", Text (d, Resource.Id.tv_coDriver));

			// Tapping a job row opens trip editing prefilled from that job, with its equipment
			// items ticked.
			d.Run ("row tl_jobsTable 1");
			Assert.Equal ("JOB-1001", Text (d, Resource.Id.editTrip_jobRef));
			Assert.Equal ("Mike Ross", Text (d, Resource.Id.editTrip_coDriver));
			Assert.Contains ("item 0: Truck : Tractor 101 checked", d.Screen ());
			Assert.Contains ("item 2: Trailer : Dry van 5301 checked", d.Screen ());

			// a job with two trucks keeps one row
			Run (d, "row editTrip_equipments 1", "tap editTrip_btnSave");
			// The row now names the new truck in place of the old one.
			Assert.Contains ("row 1: Truck Tractor 102;  | 121880 | 121462 | - | -", d.Screen ());
			// The table keeps two children, so no second job row was added.
			Assert.Equal (2, d.Top.FindViewById<TableLayout> (Resource.Id.tl_jobsTable).ChildCount);
		}

		[Fact]
		public void Job12_Remarks_ListsNotesAndEditsUnsignedEntry ()
		{
			// These are yesterday's remarks. Fewer than nine rows show.
			Device d = LoggedIn ("tap btn_Back", "menu action_logbook_remark");
			string screen = d.Screen ();
			Assert.Contains ("row 2: 07:00 | Pre-trip inspection", screen);
			Assert.Contains ("row 4: 12:30 | Lunch", screen);
			Assert.DoesNotContain ("row 8:", screen);

			d.Run ("row tableNote 2");
			Assert.Equal ("Pre-trip inspection", Text (d, Resource.Id.editDuty_note));
			// Editing an existing entry leaves the odometer locked.
			Assert.False (d.Top.FindViewById<EditText> (Resource.Id.editDuty_odometer).Enabled);
			d.Run ("type editDuty_note Checked tires");
			// The change goes out as request 206 and returns to the notes list with the new text.
			Assert.Contains ("request 206", d.Run ("tap editDuty_btnSave"));
			Assert.IsType<NoteActivity> (d.Top);
			Assert.Contains ("row 2: 07:00 | Checked tires", d.Screen ());
		}

		[Fact]
		public void Job13_DvirList_NeedsEquipmentShowsInspectionsAndCreates ()
		{
			Device d = LoggedIn ();
			// DVIR with no vehicle set warns first.
			Assert.Contains ("No vehicle selected", d.Run ("menu action_logbook_DVIR"));
			// Two days back there is equipment, so the list opens and shows that day's inspection.
			Run (d, "dialog cancel", "tap btn_Back", "tap btn_Back", "menu action_logbook_DVIR");
			Assert.IsType<DVIRListActivity> (d.Top);
			Assert.Contains ("row 0: 06:00 | Truck : Tractor 101 | Yes | Yes", d.Screen ());
			// Create starts from a duty edit screen in On Duty.
			d.Run ("menu create");
			Assert.IsType<EditDutyActivity> (d.Top);
			Assert.Equal ("On Duty", Text (d, Resource.Id.editDuty_state));
		}

		[Fact]
		public void Job14_NewDvir_CommentMarksDefectAndSignOffSendsInspection ()
		{
			Device d = LoggedIn (Trip.Concat (new[] { "menu action_logbook_DVIR", "menu create", "tap editDuty_btnSave" }).ToArray ());
			// The spinner holds the two ticked items from Trip, with the truck selected.
			Assert.Contains ("dvir_equiplist Spinner \"Truck : Tractor 101\" (2 items)", d.Screen ());
			Assert.Contains ("row 1: Lights | No", d.Screen ());
			Assert.Contains ("row 0: Air leak | Major | No", d.Screen ());
			// Signing off is refused until the report itself is signed.
			Assert.Contains ("dialog: Warning: Please sign reports before finish. [OK]", d.Run ("menu action_signo"));

			// Selecting the trailer switches the categories and defects to the trailer catalogue.
			Run (d, "dialog ok", "pick dvir_equiplist 1");
			Assert.Contains ("row 0: Coupling | No", d.Screen ());
			Assert.Contains ("row 0: Kingpin worn | Major | No", d.Screen ());
			// Saving a comment on defect 0 marks its category Yes. Category row 2 then shows
			// another defect list.
			Run (d, "row ScrollViewTable 0", "type editDVIRComment Worn", "menu save", "row CategoryTableLayout 2");
			Assert.Contains ("row 0: Coupling | Yes", d.Screen ());
			Assert.Contains ("row 0: Brake light out | Major | No", d.Screen ());
			// Going back to the first category and defect shows the comment kept.
			Run (d, "row CategoryTableLayout 0", "row ScrollViewTable 0");
			Assert.Equal ("Worn", Text (d, Resource.Id.editDVIRComment));
			// After the report is signed, Save becomes disabled.
			Run (d, "menu home", "menu action_save", "sign 10,10;20,20", "tap signOff_btnSave");
			Assert.Contains ("menu action_save \"Save\" disabled", d.Screen ());

			// Sign-off sends the inspection as 803 and a log entry as 202.
			string sent = d.Run ("menu action_signo");
			Assert.Contains ("request 803", sent);
			Assert.Contains ("request 202", sent);
			Assert.Contains ("| Trailer : Dry van 5301 | Yes | Yes", d.Screen ());
			// A submitted report reopens read-only.
			d.Run ("row tableDVIR 0");
			Assert.Contains ("dvir_equiplist Spinner \"Trailer : Dry van 5301\" (2 items) disabled", d.Screen ());
		}

		[Fact]
		public void Job15_DvirReadOnly_SelectsEquipmentAndShowsSignature ()
		{
			// Two days back, an existing inspection is opened from the list.
			Device d = LoggedIn ("tap btn_Back", "tap btn_Back", "menu action_logbook_DVIR", "row tableDVIR 0");
			string screen = d.Screen ();
			Assert.Contains ("dvir_equiplist Spinner \"Truck : Tractor 101\" (2 items) disabled", screen);
			Assert.Contains ("dvir_odometer_num EditText \"121462\" disabled", screen);
			Assert.Contains ("row 0: Lights | Yes", screen);
			Assert.Contains ("row 0: Headlight out | Minor | Yes", screen);
			// A stored report has no save action.
			Assert.DoesNotContain ("action_save", screen);
			d.Run ("menu action_sig");
			// The stored signature points are shown on a disabled pad.
			Assert.Contains ("signOff_pad SignaturePadView \"\" points=15,40;35,20;55,45;75,22 disabled", d.Screen ());
		}

		[Fact]
		public void Job16_DvirComment_ReadOnlyWithoutSave ()
		{
			Device d = LoggedIn ("tap btn_Back", "tap btn_Back", "menu action_logbook_DVIR", "row tableDVIR 0", "row ScrollViewTable 0");
			string screen = d.Screen ();
			Assert.Contains ("textTitle TextView \"Headlight out\"", screen);
			Assert.Contains ("editDVIRComment EditText \"Left low beam\" disabled", screen);
			// A comment on a stored report has no save menu.
			Assert.DoesNotContain ("menu save", screen);
		}

		[Fact]
		public void Job17_SignOffDay_SignsAndViewsAndWarnsLastStateNotOffDuty ()
		{
			Device d = LoggedIn ("tap btn_Back", "tap Button_signedOff");
			Assert.IsType<SignOffActivity> (d.Top);
			// Signing yesterday sends request 301 and sends the grid back to today.
			Assert.Contains ("request 301", Run (d, "sign 1,2;3,4;5,6", "tap signOff_btnSave"));
			Assert.IsType<GridActivity> (d.Top);
			Assert.Equal (Today, Text (d, Resource.Id.tv_Date));
			d.Run ("tap btn_Back");
			// Once signed, the day shows its signature time, and the button reads View.
			Assert.StartsWith ("Signed at ", Text (d, Resource.Id.tv_SignedTime));
			Assert.Equal ("View", Text (d, Resource.Id.Button_signedOff));
			d.Run ("tap Button_signedOff");
			// View shows the points just drawn, on a disabled pad.
			Assert.Contains ("signOff_pad SignaturePadView \"\" points=1,2;3,4;5,6 disabled", d.Screen ());

			// Today ends On Duty after this save.
			Run (d, "back", "tap btn_Forward", "tap onDuty", "tap editDuty_btnSave");
			// Signing off a day whose last state is not Off Duty asks first.
			Assert.Contains ("dialog: Warning: The last state of this day is not Off Duty. Continue to Sign Off? [OK] [Cancel]", d.Run ("tap Button_signedOff"));
			d.Run ("dialog ok");
			Assert.IsType<SignOffActivity> (d.Top);
			Run (d, "sign 1,1;2,2", "tap signOff_btnSave");
			Assert.Equal (Today, Text (d, Resource.Id.tv_Date));
		}

		[Fact]
		public void Job18_InspectionToken_OnlyWithAllLogsSigned ()
		{
			Device d = LoggedIn ("menu action_logbook_inspectionToken");
			// With unsigned logs, only the unsigned dates are fetched (302). No token request
			// (210) is sent.
			Assert.Contains ("request 302", d.Output);
			Assert.DoesNotContain ("request 210", d.Output);
			Assert.Equal ("Sign all logs to get a token.", Text (d, Resource.Id.txtToken));

			// This signs yesterday and then today. After the first save the grid is already back
			// on today.
			Run (d, "back", "tap btn_Back", "tap Button_signedOff", "sign 1,1;2,2", "tap signOff_btnSave",
				"tap Button_signedOff", "sign 1,1;2,2", "tap signOff_btnSave");
			// With every log signed, the token is requested with 210.
			Assert.Contains ("request 210", d.Run ("menu action_logbook_inspectionToken"));
			Assert.Matches (@"^\d{6}$", Text (d, Resource.Id.txtToken));
			Assert.StartsWith ("Expired on ", Text (d, Resource.Id.txtTokenExpiry));
			Assert.DoesNotContain ("leaked", d.Output);
		}

		[Fact]
		public void Job19_DriverPortal_OpensPortalWithCredential ()
		{
			// The credential is the Base64 of the user id, 1 and the password joined with '|', in
			// ASCII.
			string credential = Convert.ToBase64String (Encoding.ASCII.GetBytes ("driver1|1|pass1"));
			Assert.Contains ("opened android.intent.action.VIEW https://www.driverportal.example/Account/LogOnDirect?credential=" + credential,
				LoggedIn ().Run ("menu action_context_campaign_signin"));
		}

		[Fact]
		public void Job20_About_OpensAndHomeCloses ()
		{
			Device d = LoggedIn ("menu action_logbook_about");
			Assert.StartsWith ("activity AboutActivity \"About\"", d.Screen ());
			d.Run ("menu home");
			Assert.IsType<GridActivity> (d.Top);
		}

		[Fact]
		public void Job21_Quit_WarnsStateAndLogsOut ()
		{
			Device d = LoggedIn ("tap onDuty", "tap editDuty_btnSave");
			// The channel is read before quitting so the logout can be matched to it.
			int channel = App (d).Channel;
			// Back while the status is not Off Duty warns first. Cancel keeps the grid.
			Assert.Contains ("Current status is not Off Duty.", d.Run ("back"));
			d.Run ("dialog cancel");
			Assert.IsType<GridActivity> (d.Top);
			string quit = Run (d, "back", "dialog ok");
			// OK sends logout 201 on that channel and closes the app.
			Assert.Contains ($"request 201 on channel {channel}", quit);
			Assert.Contains ("app closed", quit);
			// Quitting clears the application's day and stop state.
			Assert.Null (App (d).CurrentDate);
			Assert.Null (App (d).AllStopActions);
		}

		[Fact]
		public void Job22_WirelessLogbook_ShowsTripHoursAndStateWithItsButtons ()
		{
			Device d = LoggedIn ();
			// LogActivity takes the user id, password and channel as intent extras. The trip here
			// ticks items 0 and 3.
			Run (d, $"start LogActivity garnebex.userId=driver1 garnebex.password=pass1 garnebex.channel={App (d).Channel}",
				"tap editTripInfo", "type editTrip_jobRef J-9", "type editTrip_coDriver Ann", "row editTrip_equipments 0", "row editTrip_equipments 3", "tap editTrip_btnSave");
			Assert.StartsWith ("activity LogActivity \"John Carter\"", d.Screen ());
			Assert.Equal ("11:00", Text (d, Resource.Id.hoursavailable));
			Assert.Equal ("J-9", Text (d, Resource.Id.tripRefId));
			Assert.Equal ("Ann", Text (d, Resource.Id.coDrivers));
			// This screen lists equipment as Type:Name followed by '; ', unlike the header's
			// format.
			Assert.Equal ("Truck:Tractor 101; Trailer:Reefer 5302; ", Text (d, Resource.Id.trailers));
			Assert.True (Checked (d, Resource.Id.offDutyBtn));
			Assert.Contains ("item 0: Units", d.Screen ());

			// The log view button opens the hours-available screen.
			d.Run ("tap logViewButton");
			Assert.IsType<HoursAvailableActivity> (d.Top);
			Run (d, "back", "tap onDutyBtn");
			Assert.Equal ("On Duty", Text (d, Resource.Id.editDuty_state));
			// Menu home here opens the driver's info.
			Run (d, "back", "menu home");
			Assert.IsType<UserInfoActivity> (d.Top);
			// Backing out of LogActivity asks before quitting.
			Assert.Contains ("dialog: Warning: Are you sure to quit this application?", Run (d, "back", "back"));
			Assert.DoesNotContain ("leaked", d.Run ("dialog ok"));
			// OK leaves a grid on top rather than closing the app.
			GridActivity grid = Assert.IsType<GridActivity> (d.Top);
			// With GPS off, editDuty from a new LogActivity starts a fresh grid.
			Run (d, $"start LogActivity garnebex.userId=driver1 garnebex.password=pass1 garnebex.channel={App (d).Channel}", "gps off", "menu editDuty");
			Assert.NotSame (grid, d.Top);
			// The fresh grid gets the user id through its intent.
			Assert.Equal ("driver1", Assert.IsType<GridActivity> (d.Top).Intent.GetStringExtra ("garnebex.userId"));
		}

		[Fact]
		public void Job23_YourDetails_HiddenOnMainButOpens ()
		{
			Device d = Program.Boot (true);
			// The details button is hidden on the main screen, so tapping it is ignored. Starting
			// the activity directly still works.
			Assert.Contains ("ignored (it is not visible)", d.Run ("tap Main_btnDetails"));
			d.Run ("start YourDetailsActivity");
			Assert.IsType<YourDetailsActivity> (d.Top);
		}
	}
}
