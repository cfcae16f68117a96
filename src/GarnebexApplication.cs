/*
 * Keeps shared session state on the Android application object, so every screen reads and writes
 * the same driver, log, equipment, signature and vehicle inspection values. Inspections are held
 * in one list where each entry is identified by its equipment id and inspection time. UpdateDVIR
 * adds or refreshes an inspection's header fields. GetDVIRComment and SetDVIRComment read or write
 * the comment on one defect, identified by category id and defect id. New defect entries copy
 * their details from DVIRCategory, so that catalogue must be loaded before a comment is set on a
 * defect not yet recorded.
 */
using System;

using Android.App;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace wlandroidui
{
	[Application]
	public class GarnebexApplication : Application
	{
		/// <summary>
		/// Xamarin.Android calls this constructor when the Java side creates the application
		/// object, so the signature must stay as it is.
		/// </summary>
		public GarnebexApplication (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) 
			: base (javaReference, transfer)
		{
		}

		public int Channel { get; set; }
		public string UserID { get; set; }
		public string Password { get; set; }

		public HoursAvailableEvent HoursAvailable { get;set; }
		//Equipment List
		public QueryEquipmentListEvent AllEquipment { get; set; }
		public QueryStopActionsEvent AllStopActions { get; set; }
		public LogEntry CurrentLog { get;set; }
		public LogEntry TodayLatestLog { get;set; }

		public CurrentUserInfoEvent UserInfo { get; set; }

		//DVIR Category
		public GetDVIRItemsEvent DVIRCategory { get; set; }
		public List<Inspection> Inspections { get; set; }
		public string LatestJobRef {get;set;}

		public PointF[] SavedSignature { get;set; }
		public PointF[] SavedDVIRSignature { get;set; }
		public string SignatureData { get; set; }
		public string DVIRSignatureData { get; set;}

		public string CurrentDate { get; set; }
		public string FirstUnsignedDate { get;set; }
		public bool MoveToNextLog { get;set; }

		public List<string> SignedDVIR {get;set;}

		/// <summary>
		/// Only the listed fields are reset; Inspections, Password, the log entries and the DVIR
		/// signature fields keep their values.
		/// </summary>
		public void Clear()
		{
			UserInfo = null;
			AllEquipment = null;
			AllStopActions = null;
			DVIRCategory = null;
			SignatureData = null;
			SavedSignature = null;

			SignedDVIR = null;

		}

		/// <summary>
		/// The list is created on first use. Duplicate commands are appended again, not merged.
		/// </summary>
		public void AddSignedDVIR(string command)
		{
			if (SignedDVIR == null) {
				SignedDVIR = new List<string> ();
			}
			SignedDVIR.Add (command);
		}

		/// <summary>
		/// After this the list is null, so the next AddSignedDVIR call starts a fresh list.
		/// </summary>
		public void ClearSignedDVIR ()
		{
			if(SignedDVIR != null) {
				SignedDVIR.Clear ();
				SignedDVIR = null;
			}
		}

		/// <summary>
		/// Linear scan that returns the Type of the first equipment whose Id equals equipID as an
		/// exact string. Returns null when the list is not loaded or nothing matches.
		/// </summary>
		public string getEquipmentTypeById(string equipID) 
		{
			if(AllEquipment != null &&
				AllEquipment.Equipment != null) 
			{
				foreach(EquipmentEx e in AllEquipment.Equipment) {
					if (equipID == e.Id) {
						return e.Type;
					} 
				}
				return null;
			}
			else {
				return null;
			}
		}

		public void SetDVIRSign()
		{
		}

		/// <summary>
		/// Inspections are matched by exact string equality of EquipmentId and InsTime. A new
		/// inspection gets a fresh InsRowId. An existing one keeps its InsRowId and Defects, and
		/// only the four header fields are copied over.
		/// </summary>
		public void UpdateDVIR(Inspection inspection) {
			if (Inspections != null) {
				IEnumerable<Inspection> retInsp = Inspections.Where (item => ((inspection.EquipmentId == item.EquipmentId) && (inspection.InsTime == item.InsTime)));
				if (retInsp.Count () == 0) {
					inspection.InsRowId = Guid.NewGuid ().ToString ();
					Inspections.Add (inspection);
				} else {
					Inspection insp = retInsp.First ();
					insp.Equipment = inspection.Equipment;
					insp.Location = inspection.Location;
					insp.Odometer = inspection.Odometer;
					insp.State = inspection.State;
				}
			} else {
				Inspections = new List<Inspection> ();
				inspection.InsRowId = Guid.NewGuid ().ToString ();
				Inspections.Add (inspection);
			}
		}



		public string GetDVIRComment(string insTime, string equipID, string categoryID, string defectID)
		{
			string retValue = null;
			if (Inspections != null)
			{
				// Times are compared as parsed DateTime values, so two differently formatted
				// strings for the same instant match here. SetDVIRComment compares the raw
				// strings. DateTime.Parse throws FormatException on text it cannot read.
				IEnumerable<Inspection> retInsp = Inspections.Where (item => ((equipID == item.EquipmentId) && (DateTime.Parse(insTime) == DateTime.Parse(item.InsTime))));
				if (retInsp.Count () > 0) {
					Defects defects = retInsp.First ().Defects;
					if (defects == null || defects.InspectionItem == null) {
						// Null means no comment is recorded for this inspection.
						return retValue;
					}
					List<InspectionItem> inspItems = defects.InspectionItem;
					IEnumerable<InspectionItem> filterInspItem = inspItems.Where (item => ((item.Id == defectID) && (item.CategoryId == categoryID)));
					if (filterInspItem.Count () > 0) {
						return filterInspItem.First().Comment;
					}
				}
			}

			return retValue;
		}

		/// <summary>
		/// Builds a defect entry by looking up defectID inside categoryID in DVIRCategory. First()
		/// throws InvalidOperationException if either id is absent. For example, category "3"
		/// without defect "7" throws instead of returning an item.
		/// </summary>
		private InspectionItem CreateNewInspectionItem(string categoryID, string defectID, string comment) {
			InspectionItem inspItem = new InspectionItem ();
			inspItem.CategoryId = categoryID;
			inspItem.Id = defectID;
			inspItem.Comment = comment;
			IEnumerable<Category> filterCategory = DVIRCategory.Category.Where (category => category.CategoryId == categoryID);
			Category category = filterCategory.First ();
			// Get the defect details from the category's defect list
			InspectionItem itemUpdate = category.InspectionItem.Where (item => item.Id == defectID).First();
			inspItem.Defect = itemUpdate.Defect;
			inspItem.DefectLevel = itemUpdate.DefectLevel;
			inspItem.DefAbbr = itemUpdate.DefAbbr;
			return inspItem;
		}

		public void SetDVIRComment(string insTime, string equipID, string categoryID, string defectID, string comment)
		{
			if (Inspections != null) {
				// Exact string match on InsTime, so the caller must pass the same text used when
				// the inspection was stored.
				IEnumerable<Inspection> retInsp = Inspections.Where (item => ((item.EquipmentId == equipID) && (insTime == item.InsTime)));
				if (retInsp.Count () == 0) {
					Inspection insp = new Inspection ();
					insp.EquipmentId = equipID;
					insp.InsTime = insTime;
					insp.InsRowId = Guid.NewGuid ().ToString ();
					InspectionItem inspItem = CreateNewInspectionItem (categoryID, defectID, comment);
					List<InspectionItem> inspList = new List<InspectionItem> ();
					inspList.Add (inspItem);
					insp.Defects = new Defects ();
					insp.Defects.InspectionItem = inspList;
					Inspections.Add (insp);
				} else {
					Inspection insp = retInsp.First ();
					// Creates any missing containers so a defect can be added to an inspection
					// made by UpdateDVIR.
					if (insp.Defects == null) {
						insp.Defects = new Defects ();
					}
					if (insp.Defects.InspectionItem == null) {
						insp.Defects.InspectionItem = new List<InspectionItem> ();
					}
					IEnumerable<InspectionItem> filterInspItem = insp.Defects.InspectionItem.Where (item => ((item.CategoryId == categoryID) && (item.Id == defectID)));
					// An existing defect gets only its comment replaced. Its copied defect details
					// stay as first created.
					if (filterInspItem.Count () == 0) {
						InspectionItem inspItem = CreateNewInspectionItem (categoryID, defectID, comment);
						insp.Defects.InspectionItem.Add (inspItem);
					} else {
						InspectionItem inspItem = filterInspItem.First ();
						inspItem.Comment = comment;
					}
				}
			} else {
				// Same construction as the no-match branch, after creating the list.
				Inspections = new List<Inspection> ();
				Inspection insp = new Inspection ();
				insp.EquipmentId = equipID;
				insp.InsTime = insTime;
				insp.InsRowId = Guid.NewGuid ().ToString ();
				InspectionItem inspItem = CreateNewInspectionItem (categoryID, defectID, comment);
				List<InspectionItem> inspList = new List<InspectionItem> ();
				inspList.Add (inspItem);
				insp.Defects = new Defects ();
				insp.Defects.InspectionItem = inspList;
				Inspections.Add (insp);
			}
		}
	}
}
