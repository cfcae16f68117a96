// The rules and error paths the jobs rest on: the application's shared DVIR state, the core answer
// routing, time zone names, and the screens' refusals.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Host;
using wlandroidui;
using Xunit;
using static wlandroidui.Tests.JobTests;

namespace wlandroidui.Tests
{
	/// <summary>
	/// These tests call GarnebexApplication directly for its DVIR and equipment state, and use
	/// booted devices for answer routing and refused input.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Uses the yyyy/MM/dd HH:mm:ss form with a two-digit hour. Other tests write the same
		/// moment with a one-digit hour to separate parsed from raw matching.
		/// </summary>
		const string Time = "2026/12/18 06:00:00";

		/// <summary>
		/// A zero handle with DoNotTransfer builds the application object outside any device, so
		/// its methods can be called directly.
		/// </summary>
		static GarnebexApplication NewApp () => new GarnebexApplication (IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);

		static GarnebexApplication WithCatalogue ()
		{
			GarnebexApplication app = NewApp ();
			// The catalogue has one Truck category, 2, with defects 3 and 4. SetDVIRComment copies
			// defect text, level and abbreviation from here.
			app.DVIRCategory = new GetDVIRItemsEvent { Category = new[] {
				new Category { CategoryId = "2", EquipmentType = "Truck", InspectionItem = new[] {
					new InspectionItem { Id = "3", CategoryId = "2", Defect = "Headlight out", DefectLevel = "Minor", DefAbbr = "HL" },
					new InspectionItem { Id = "4", CategoryId = "2", Defect = "Turn signal out", DefectLevel = "Minor", DefAbbr = "TS" } } } } };
			return app;
		}

		class Probe : BroadcastReceiver
		{
			public readonly List<Intent> Got = new List<Intent> ();
			/// <summary>
			/// Every received intent is recorded in order, for Assert.Single or Assert.Empty.
			/// </summary>
			public override void OnReceive (Context context, Intent intent) { Got.Add (intent); }
		}

		// Broadcasts an answer as the core does, on a device without the core, and returns what the app broadcast for it.
		static List<Intent> Route (string answer, string action)
		{
			// Without the core, the only answer the receiver sees is the one broadcast below.
			Device d = Program.Boot (false);
			var probe = new Probe ();
			var filter = new IntentFilter ();
			filter.AddAction (action);
			d.GetApplication (Package).RegisterReceiver (probe, filter);
			// The answer XML travels in the "extra" extra, on the action the app's receiver
			// listens for.
			var intent = new Intent ("com.garnebex.hours_of_service.HOS_BroadcastReceiver");
			intent.PutExtra ("extra", answer);
			d.GetApplication (Package).SendBroadcast (intent);
			// A command is run before reading Got. The assertions rely on delivery having happened
			// by then.
			d.Run ("screen");
			return probe.Got;
		}

		[Fact]
		public void UpdateDVIR_AddsNewAndRefreshesHeaderKeepingRowIdAndDefects ()
		{
			GarnebexApplication app = NewApp ();
			var first = new Inspection { EquipmentId = "101", InsTime = Time, Equipment = "Tractor 101", Odometer = 5 };
			app.UpdateDVIR (first);
			// The first UpdateDVIR gives the inspection a row id.
			string rowId = first.InsRowId;
			Assert.False (string.IsNullOrEmpty (rowId));
			// Same equipment at another time counts as a new inspection, with its own row id.
			app.UpdateDVIR (new Inspection { EquipmentId = "101", InsTime = "2026/12/18 06:15:00" });
			Assert.Equal (2, app.Inspections.Count);
			Assert.NotEqual (rowId, app.Inspections[1].InsRowId);

			first.Defects = new Defects { InspectionItem = new List<InspectionItem> { new InspectionItem { Id = "3", CategoryId = "2" } } };
			// Same equipment and time updates the header fields of the existing object in place.
			// The row id ("other") is not taken over, and existing defects are kept.
			app.UpdateDVIR (new Inspection { EquipmentId = "101", InsTime = Time, Equipment = "Tractor 102", Location = "Columbus", State = "OH", Odometer = 9, InsRowId = "other" });
			Assert.Equal (2, app.Inspections.Count);
			Assert.Same (first, app.Inspections[0]);
			Assert.Equal (rowId, first.InsRowId);
			Assert.Single (first.Defects.InspectionItem);
			Assert.Equal (("Tractor 102", "Columbus", "OH", 9.0), (first.Equipment, first.Location, first.State, first.Odometer));
		}

		[Fact]
		public void DVIRComment_GetMatchesParsedTimeSetMatchesRawString ()
		{
			GarnebexApplication app = WithCatalogue ();
			// With no inspection yet, there is no comment.
			Assert.Null (app.GetDVIRComment (Time, "101", "2", "3"));
			// Setting a comment creates both the inspection and the defect entry from the
			// catalogue.
			app.SetDVIRComment (Time, "101", "2", "3", "Left low beam");
			InspectionItem item = app.Inspections.Single ().Defects.InspectionItem.Single ();
			Assert.Equal (("Headlight out", "Minor", "HL"), (item.Defect, item.DefectLevel, item.DefAbbr));
			// Get parses times, so "6:00:00" finds the inspection stored at "06:00:00".
			Assert.Equal ("Left low beam", app.GetDVIRComment ("2026/12/18 6:00:00", "101", "2", "3"));
			Assert.Null (app.GetDVIRComment (Time, "101", "2", "4"));
			Assert.Null (app.GetDVIRComment (Time, "5301", "2", "3"));

			// A second set on the same defect updates the same item instead of adding one.
			app.SetDVIRComment (Time, "101", "2", "3", "Both beams");
			Assert.Same (item, app.Inspections.Single ().Defects.InspectionItem.Single ());
			Assert.Equal ("Both beams", item.Comment);
			// Set compares the raw string, so "6:00:00" starts a second inspection and the count
			// goes to 2.
			app.SetDVIRComment ("2026/12/18 6:00:00", "101", "2", "4", "Left");
			Assert.Equal (2, app.Inspections.Count);

			// Equipment 102 is added, making 3. The set at the identical string then reuses it, so
			// the count stays 3.
			app.UpdateDVIR (new Inspection { EquipmentId = "102", InsTime = Time });
			app.SetDVIRComment (Time, "102", "2", "4", "Right");
			Assert.Equal (3, app.Inspections.Count);
			Assert.Equal ("Right", app.GetDVIRComment (Time, "102", "2", "4"));
		}

		[Fact]
		public void DVIRComment_UnknownDefectOrCategoryThrows ()
		{
			GarnebexApplication app = WithCatalogue ();
			// Defect 7 and category 9 are not in the catalogue. Either one throws, and no defects
			// are left behind.
			Assert.Throws<InvalidOperationException> (() => app.SetDVIRComment (Time, "101", "2", "7", "x"));
			Assert.Throws<InvalidOperationException> (() => app.SetDVIRComment (Time, "101", "9", "3", "x"));
			Assert.DoesNotContain (app.Inspections, i => i.Defects?.InspectionItem?.Count > 0);
		}

		[Fact]
		public void SignedDVIR_AddAppendsAndClearStartsFresh ()
		{
			GarnebexApplication app = NewApp ();
			// Clearing when nothing was added is accepted.
			app.ClearSignedDVIR ();
			app.AddSignedDVIR ("a");
			// Duplicates are kept in order.
			app.AddSignedDVIR ("a");
			Assert.Equal (new[] { "a", "a" }, app.SignedDVIR);
			// Clear sets the list to null, and the next add starts a new one.
			app.ClearSignedDVIR ();
			Assert.Null (app.SignedDVIR);
			app.AddSignedDVIR ("b");
			Assert.Equal (new[] { "b" }, app.SignedDVIR);
		}

		[Fact]
		public void EquipmentTypeById_ExactIdOrNull ()
		{
			GarnebexApplication app = NewApp ();
			// With no equipment list, the lookup returns null.
			Assert.Null (app.getEquipmentTypeById ("101"));
			app.AllEquipment = new QueryEquipmentListEvent { Equipment = new[] { new EquipmentEx { Id = "101", Type = "Truck" }, new EquipmentEx { Id = "5301", Type = "Trailer" } } };
			Assert.Equal ("Trailer", app.getEquipmentTypeById ("5301"));
			Assert.Null (app.getEquipmentTypeById ("999"));
			// Ids must match exactly, so a leading space does not find "101".
			Assert.Null (app.getEquipmentTypeById (" 101"));
		}

		[Theory]
		[InlineData (200, "GARNEBEX_LOGIN_SAVE_ACCOUNT", "garnebex.loginResponse")]
		[InlineData (203, "GARNEBEX_LOGIN_DOWNLOADFINISHED", "garnebex.downloadFinishedResponse")]
		[InlineData (202, "GARNEBEX_EDITDUTY_SETLOGENTRY", "garnebex.setlogentry_response")]
		[InlineData (206, "GARNEBEX_EDITLOGENTRY", "garnebex.edit_logentry_response")]
		[InlineData (204, "GARNEBEX_GRID_ALLLOG", "garnebex.grid_alllogs")]
		[InlineData (205, "GARNEBEX_USERINFO_CYCLE", "garnebex.userinfo_cycles")]
		[InlineData (209, "GARNEBEX_USERINFO_CYCLE", "garnebex.userinfo_cycles")]
		[InlineData (207, "GARNEBEX_USERINFO_USERINFO", "garnebex.userInfo")]
		[InlineData (210, "GARNEBEX_GRID_INSPECTIONTOKEN", "garnebex.grid_token")]
		[InlineData (212, "GARNEBEX_RECAP_INFO", "garnebex.recap_info")]
		[InlineData (300, "GARNEBEX_GRID_SIGNATURE", "garnebex.grid_signature")]
		[InlineData (301, "GARNEBEX_GRID_SETSIGNATURE", "garnebex.grid_set_signature_response")]
		[InlineData (302, "GARNEBEX_UNSIGNEDDATES", "garnebex.unsigneddates")]
		[InlineData (401, "GARNEBEX_LOCATIONS", "garnebex.locations")]
		[InlineData (104, "GARNEBEX_EDITTRIP_ALLEQUIPMENTS", "garnebex.edittrip_allequipments")]
		[InlineData (105, "GARNEBEX_SETEQUIPMENT", "garnebex.codriver")]
		[InlineData (106, "GARNEBEX_EDITSTATE_ALLSTOPS", "garnebex.editstate_allstops")]
		[InlineData (600, "GARNEBEX_TRIPINFO", "garnebex.tripinfo")]
		[InlineData (601, "GARNEBEX_GRID_AVAILABLEHOURS", "garnebex.hoursAvailableEvent")]
		[InlineData (605, "GARNEBEX_DISTANCE", "garnebex.grid_distance")]
		[InlineData (607, "GARNEBEX_DISTANCE", "garnebex.grid_distance")]
		[InlineData (801, "GARNEBEX_DVIR_CATEGORY", "garnebex.dvir_category")]
		[InlineData (802, "GARNEBEX_DVIR_LIST", "garnebex.dvir_list")]
		public void Receiver_RoutesAnswerToItsAppBroadcast (int id, string action, string key)
		{
			// Each answer id with Tag 2 and ACK produces exactly one broadcast. It is scoped to
			// the app's package and carries the answer body under its key. 205 and 209 share one
			// action, as do 605 and 607.
			Intent sent = Assert.Single (Route ($"<Event Id=\"{id}\" Tag=\"2\" Response=\"ACK\"><X>{id}</X></Event>", action));
			Assert.Equal (Package, sent.Package);
			Assert.Contains ($"<X>{id}</X>", sent.GetStringExtra (key));
		}

		[Fact]
		public void Receiver_ConnectionCarriesChannelAndLoginTagIsAccepted ()
		{
			// The connection answer's Channel attribute, 7, is passed on as an int extra. The -1
			// default shows it was present.
			Intent connected = Assert.Single (Route ("<Event Id=\"1\" Tag=\"2\" Response=\"ACK\" Channel=\"7\"/>", "GARNEBEX_LOGIN_SET_CONNECTION"));
			Assert.Equal (7, connected.GetIntExtra ("garnebex_channel", -1));
			// Tag 1 is also accepted, here for the DVIR submit answer.
			Assert.Single (Route ("<Event Id=\"803\" Tag=\"1\" Response=\"ACK\"/>", "GARNEBEX_SUBMITDVIR_ACK"));
		}

		[Fact]
		public void Receiver_IgnoresOtherTagsAndRefusedUserInfo ()
		{
			// An answer with Tag 3 is dropped. A NAK for user info is not broadcast either.
			Assert.Empty (Route ("<Event Id=\"200\" Tag=\"3\" Response=\"ACK\"/>", "GARNEBEX_LOGIN_SAVE_ACCOUNT"));
			Assert.Empty (Route ("<Event Id=\"207\" Tag=\"2\" Response=\"NAK\">Invalid user id or password</Event>", "GARNEBEX_USERINFO_USERINFO"));
		}

		[Fact]
		public void TimeZone_KnownZonesAnyCaseUnknownThrows ()
		{
			// The helper is looked up by name through reflection on the app's assembly.
			MethodInfo abbreviation = typeof (GarnebexApplication).Assembly.GetType ("wlandroidui.TimeZoneHelper").GetMethod ("Abbreviation");
			// DoNotWrapExceptions lets the KeyNotFoundException surface as itself instead of
			// inside a TargetInvocationException.
			Func<string, string> abbreviate = zone => (string)abbreviation.Invoke (null, BindingFlags.DoNotWrapExceptions, null, new object[] { zone }, null);
			// Zone names match in any case. A zone outside the four shown throws.
			Assert.Equal ("EST", abbreviate ("Eastern Standard Time"));
			Assert.Equal ("CST", abbreviate ("central standard time"));
			Assert.Equal ("MST", abbreviate ("Mountain Standard Time"));
			Assert.Equal ("PST", abbreviate ("PACIFIC STANDARD TIME"));
			Assert.Throws<KeyNotFoundException> (() => abbreviate ("Atlantic Standard Time"));
		}

		[Fact]
		public void Login_Refused_ShowsCoreReasonAndLoginAgainThenRetryWorks ()
		{
			Device d = Program.Boot (true);
			string refused = Run (d, "tap Main_btnLogin", "type Login_userId driver1", "type Login_password wrong", "tap Login_btnLogin");
			// The toast shows the reason the core returned. The login screen stays, with its
			// button enabled again.
			Assert.Contains ("toast: Invalid user id or password", refused);
			Assert.IsType<LoginActivity> (d.Top);
			Assert.Contains ("Login_btnLogin Button \"Login\"", d.Screen ());
			Assert.DoesNotContain ("Login_btnLogin Button \"Login\" disabled", d.Screen ());
			// Retrying with the right password reaches the grid.
			Run (d, "type Login_password pass1", "tap Login_btnLogin");
			Assert.IsType<GridActivity> (d.Top);
		}

		[Fact]
		public void EditDuty_OdometerBelowLast_RefusedWithCoreReason ()
		{
			Device d = LoggedIn ("tap onDuty", "type editDuty_odometer 100");
			// An odometer below the last one is refused with the core's reason, and the edit
			// screen stays.
			Assert.Contains ("toast: Odometer 100 is below the last one (122360)", d.Run ("tap editDuty_btnSave"));
			Assert.IsType<EditDutyActivity> (d.Top);
			d.Run ("back");
			// Leaving without saving keeps Off Duty and adds no segment on row 0.5.
			Assert.True (Checked (d, Resource.Id.offDuty));
			Assert.DoesNotMatch (@"series: [^\n]*,0\.5 ", d.Screen ());
		}

		[Fact]
		public void SignOff_BlankOrClearedPad_IsRefused ()
		{
			Device d = LoggedIn ("tap btn_Back", "tap Button_signedOff");
			// Saving a blank pad is refused.
			Assert.Contains ("toast: Please sign before saving.", d.Run ("tap signOff_btnSave"));
			// Clearing after drawing counts as blank too. No 301 is sent either time.
			string cleared = Run (d, "sign 1,1;2,2", "tap signOff_btnClear", "tap signOff_btnSave");
			Assert.Contains ("toast: Please sign before saving.", cleared);
			Assert.DoesNotContain ("request 301", d.Output);
			Assert.IsType<SignOffActivity> (d.Top);
		}

		[Fact]
		public void SignOff_EarlierUnsignedDays_MoveGridToTheFirst ()
		{
			Device d = LoggedIn ();
			// Signing today while yesterday is unsigned asks first.
			Assert.Contains ($"dialog: Warning: You must sign all the logs since {Day (-1)}. Check the log of {Day (-1)}? [OK] [Cancel]", d.Run ("tap Button_signedOff"));
			d.Run ("dialog cancel");
			// Cancel stays on today.
			Assert.Equal (Today, Text (d, Resource.Id.tv_Date));
			d.Run ("tap Button_signedOff");
			// OK moves the grid to the first unsigned day, with a toast.
			Assert.Contains ($"toast: Move to the logsheet of {Day (-1)}", d.Run ("dialog ok"));
			Assert.Equal (Day (-1), Text (d, Resource.Id.tv_Date));
			Assert.IsType<GridActivity> (d.Top);
		}

		[Fact]
		public void JobRow_OfHeaderScreen_OpensEditTripWithItsOwnReference ()
		{
			// Two trips are created, the second through the header's edit action. Row 2 of the
			// jobs table belongs to the second trip.
			Device d = LoggedIn ("tap driving", "dialog ok", "type editTrip_coDriver Bob", "row editTrip_equipments 0", "tap editTrip_btnSave",
				"menu action_logbook_userInfo", "menu action_edit_trip", "type editTrip_jobRef J-2", "type editTrip_coDriver Cy", "row editTrip_equipments 1", "tap editTrip_btnSave",
				"row tl_jobsTable 2");
			Assert.Equal ("Cy", Text (d, Resource.Id.editTrip_coDriver));
			Assert.Equal ("J-2", Text (d, Resource.Id.editTrip_jobRef));
		}
	}
}
