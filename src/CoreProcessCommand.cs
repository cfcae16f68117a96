/*
 * Builds a one-element XML event from four settable properties and hands it to the core processor
 * service through an Intent limited to one package. The instance Send formats the properties into
 * the event text, then delegates to the static Send, which other callers can also use with an
 * event string they built themselves.
 */
using Android.Content;
using System.Xml.Serialization;
using System.Security;
using Android.Widget;
using Android.Util;
using Android.Views;
using Garnebex;


namespace wlandroidui
{
	//================================================================================

	/// <summary>
	/// 
	/// Command sent to the core process
	/// 
	/// </summary>
	//================================================================================

	internal class CoreProcessCommand
	{
		#region Constructor

		private Android.App.Activity m_activity;

		public CoreProcessCommand(Android.App.Activity activity)
		{
			m_activity = activity;
		}

		public void Send()
		{
			// Tag is fixed at 2 in this template; only UserID and Password go through
			// SecurityElement.Escape, so quotes or angle brackets in them cannot break the
			// attribute values.
			string str = "<Event Id=\"{0}\" Tag=\"2\" Channel=\"{1}\" UserId=\"{2}\" Password=\"{3}\"/>";

			//Send the command to core process
			string outputText = string.Format (str, EventID, Channel, SecurityElement.Escape (UserID), SecurityElement.Escape (Password));

			Send(m_activity, outputText);
		}

		/// <summary>
		/// Sends a whole event to the core process.
		/// </summary>
		public static void Send(Android.App.Activity activity, string strEvent)
		{
			Intent intent = new Intent(Common.m_actCoreProcessorService);
			intent.SetPackage(Common.m_pkgCoreProcessor);
			intent.PutExtra(Common.m_keyCoreprocEvent, strEvent);
			activity.StartService(intent);
		}

		#endregion

		#region Properties

		public int EventID{get;set;}
		public int Channel{get;set;}
		public string UserID{get;set;}
		public string Password{get;set;}

		#endregion
	}
}
