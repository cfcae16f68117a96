/*
 * Holds the string constants the screens share as broadcast action names, intent extra keys and
 * protocol values, so that a sender and its receiver agree on the exact spelling. They are
 * compile-time constants, so the values are copied into every caller when it is built.
 */
namespace Garnebex
{
	/// <summary>
	/// Actions, extra keys and values shared by the screens and the core process receiver.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// Action and package names used to reach the core processor, and the actions that the
		/// screens' receivers filter on, such as the trip screen's all-equipments action.
		/// </summary>
		public const string m_actCoreProcessorService = "com.garnebex.logbook.CoreprocessorService";
		public const string m_pkgCoreProcessor = "com.Garnebex.hos.coreprocessor";
		public const string m_actGarnebexDVIRList = "GARNEBEX_DVIR_LIST";
		public const string m_actGarnebexEditTripAllEquipments = "GARNEBEX_EDITTRIP_ALLEQUIPMENTS";
		public const string m_actGarnebexGridAllLog = "GARNEBEX_GRID_ALLLOG";

		/// <summary>
		/// Keys for intent extras; both ends must use the same text, because GetStringExtra returns
		/// null for any key that was never put.
		/// </summary>
		public const string m_keyCoreprocEvent = "extra";
		public const string m_keyCategoryIndex = "garnebex.category_index";
		public const string m_keyCurrentOdometer = "garnebex.currentOdometer";
		public const string m_keyCurrentState = "garnebex.currentState";
		public const string m_keyDVIRInsTime = "garnebex.dvir_instime";
		public const string m_keyDVIRList = "garnebex.dvir_list";
		public const string m_keyDVIRReadOnly = "garnebex.dvir_readonly";
		public const string m_keyDefectDesc = "garnebex.defect_desc";
		public const string m_keyDefectIndex = "garnebex.defect_index";
		public const string m_keyEditTripAllEquipments = "garnebex.edittrip_allequipments";
		public const string m_keyEquipId = "garnebex.equipId";
		public const string m_keyGridAllLogs = "garnebex.grid_alllogs";
		public const string m_keyInsIndex = "garnebex.insIndex";
		public const string m_keyInspections = "garnebex.inspections";
		public const string m_keyIsNewDVIR = "garnebex.isNewDVIR";
		public const string m_keyLogEntryID = "garnebex.logEntryID";
		public const string m_keyLogEntryNote = "garnebex.logEntryNote";
		public const string m_keyLogEntryNoteRequestFocus = "garnebex.logEntryNoteRequestFocus";
		public const string m_keyLogEntryTimeString = "garnebex.logEntryTimeString";

		/// <summary>
		/// Protocol values: ACK is the Response attribute of a successful reply, and the duty
		/// strings are what the duty screen writes into UserState.
		/// </summary>
		public const string m_strACK = "ACK";
		public const string m_strOffDuty = "OffDuty";
		public const string m_strOnDuty = "OnDuty";
		public const string m_strDriving = "Driving";
		public const string m_strSleeping = "Sleeping";
	}
}
