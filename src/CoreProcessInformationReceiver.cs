/*
 * Takes XML events broadcast by the core process and re-broadcasts each one, inside this app's own
 * package, under an action chosen by its Id so that single screens can listen for just their
 * reply. Only events whose Tag matches one of two accepted tag values are routed; anything else,
 * and any Id with no case, is dropped with no reply. Most cases forward the whole element as its
 * string form under a case-specific extra key; the connection case forwards only the channel
 * number, and the DVIR submit case forwards nothing but the action.
 */
using System;
using System.Xml.Linq;

using Android.Content;
using Android.App;

namespace wlandroidui
{
	//================================================================================

	/// <summary>
	/// 
	/// Receiver for core process information
	/// 
	/// </summary>
	//================================================================================

	[IntentFilter(new String[] { "com.garnebex.hours_of_service.HOS_BroadcastReceiver" })]
	[BroadcastReceiver(Enabled=true)]
	public class CoreProcessInformationReceiver : BroadcastReceiver
	{
		#region Fields

		// Channel from the latest connection confirmation; -1 until one arrives, and written only
		// by that case.
		private int _channel = -1;

		#endregion

		#region Methods

		public override void OnReceive(Context context, Intent intent)
		{
			// The core process puts the event text in the "extra" extra; if it is absent,
			// XElement.Parse below receives null and throws, so OnReceive does not complete.
			string strExtra = intent.GetCharSequenceExtra("extra");

			XElement xe = XElement.Parse(strExtra);
			// Tag is read and converted twice; a missing Tag or Id attribute makes .Value throw,
			// and a non-numeric value makes Convert.ToInt32 throw FormatException.
			if ((Convert.ToInt32(xe.Attribute("Tag").Value) == (int)ActivityID.TAG ||
				Convert.ToInt32(xe.Attribute("Tag").Value) == (int)ActivityID.LOGIN_TAG))
			{
				switch (Convert.ToInt32(xe.Attribute("Id").Value))
				{
				#region
				case (int)ActivityID.REQ_CONFIRM_CONNECTION:
					{
						if (intent != null)
						{
							// Channel is the only value extracted here; listeners of the
							// connection action receive it as an int extra rather than as XML.
							_channel = Convert.ToInt32(xe.Attribute("Channel").Value);
							Intent i = new Intent("GARNEBEX_LOGIN_SET_CONNECTION");
							// SetPackage limits each re-broadcast to receivers in this app's own
							// package, so the forwarded payloads are not delivered to other
							// packages.
							i.SetPackage(context.PackageName);
							i.PutExtra ("garnebex_channel", _channel);
							context.SendBroadcast(i);
						}
					}
					break;
					#endregion

				#region
				case (int)ActivityID.REQ_GRID_EDITSTATE_ALLSTOPS:
					{
							Intent i = new Intent("GARNEBEX_EDITSTATE_ALLSTOPS");
							i.SetPackage(context.PackageName);
							// xe.ToString() re-serialises the parsed element, so listeners get the
							// full event, attributes and children, not just selected fields.
							i.PutExtra("garnebex.editstate_allstops", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
					#endregion

				#region
				case (int)ActivityID.REQ_GRID_EDITTRIP_ALLEQUIPMENTS:
					{
							Intent i = new Intent("GARNEBEX_EDITTRIP_ALLEQUIPMENTS");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.edittrip_allequipments", xe.ToString());
							context.SendBroadcast(i);						
					}
					break;
				#endregion

				#region
				// Shares its action and extra key with the USERINFO_CYCLE case below, so one
				// listener handles both Ids the same way.
				case (int)ActivityID.REQ_GRID_CYCLE:
					{
							Intent i = new Intent("GARNEBEX_USERINFO_CYCLE");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.userinfo_cycles", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				// The login response goes out whole; a listener for GARNEBEX_LOGIN_SAVE_ACCOUNT
				// parses it itself.
				case (int)ActivityID.RSP_LOGIN:
					{
							Intent i = new Intent("GARNEBEX_LOGIN_SAVE_ACCOUNT");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.loginResponse", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.EDITLOG_SETLOGENTRY:
					{
							Intent i = new Intent("GARNEBEX_EDITDUTY_SETLOGENTRY");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.setlogentry_response", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.REQ_USER_LOGINFO:
					{
							Intent i = new Intent("GARNEBEX_LOG_USERSTATE");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.currentState", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.REQ_GRID_REPLAY:
					{
							Intent i = new Intent("GARNEBEX_GRID_ALLLOG");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.grid_alllogs", xe.ToString());
							context.SendBroadcast(i);					
					}
					break;
				#endregion

				#region
				// Same action and key as REQ_GRID_CYCLE above.
				case (int)ActivityID.USERINFO_CYCLE:
					{
							Intent i = new Intent("GARNEBEX_USERINFO_CYCLE");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.userinfo_cycles", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.GRID_USERINFO_USERINFO:
						// Forwarded only when the Response attribute is exactly "ACK"; any other
						// response is dropped here, and a missing Response attribute throws.
						if (xe.Attribute("Response").Value == "ACK")
						{
							Intent i = new Intent("GARNEBEX_USERINFO_USERINFO");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.userInfo", xe.ToString());
							context.SendBroadcast(i);
						}
					break;
				#endregion

				#region
				// Unbraced, so its local lives in the switch block's scope and needs a name
				// distinct from the braced i locals, which C# would otherwise reject; it shares
				// the GARNEBEX_DISTANCE action and key with GRID_ESTIMATEDDISTANCE.
				case (int)ActivityID.GET_DISTANCE:
						Intent distanceIntent = new Intent("GARNEBEX_DISTANCE");
						distanceIntent.SetPackage(context.PackageName);
						distanceIntent.PutExtra("garnebex.grid_distance", xe.ToString());
						context.SendBroadcast(distanceIntent);
					break;
				#endregion

				#region
				// TokenActivity reads this payload from "garnebex.grid_token" to show the
				// inspection token.
				case (int)ActivityID.REQ_LOGBOOK_INSPECTIONTOKEN:
					{
							Intent i = new Intent("GARNEBEX_GRID_INSPECTIONTOKEN");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.grid_token", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
					#endregion

				#region
				case (int)ActivityID.EDITLOG_SETLOGENTRY_EDITLOGENTRY_FROM_DUTYACTIVITY:
					{
						Intent i = new Intent("GARNEBEX_EDITLOGENTRY");
						i.SetPackage(context.PackageName);
						i.PutExtra("garnebex.edit_logentry_response", xe.ToString());
						context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.REQ_GRID_RECAP_INFO:
					{
						Intent i = new Intent("GARNEBEX_RECAP_INFO");
						i.SetPackage(context.PackageName);
						i.PutExtra("garnebex.recap_info", xe.ToString());
						context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.GRID_ESTIMATEDDISTANCE:
					{
						Intent i = new Intent("GARNEBEX_DISTANCE");
						i.SetPackage(context.PackageName);
						i.PutExtra("garnebex.grid_distance", xe.ToString());
						context.SendBroadcast(i);
					}
					break;
				#endregion
				
				#region
				case (int)ActivityID.REQ_GRID_SIGNATURE:
					{
						Intent i = new Intent("GARNEBEX_GRID_SIGNATURE");
						i.SetPackage(context.PackageName);
						i.PutExtra("garnebex.grid_signature", xe.ToString());
						context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.REQ_SETSIGNATURE:
					{
						Intent i = new Intent("GARNEBEX_GRID_SETSIGNATURE");
						i.SetPackage(context.PackageName);
						i.PutExtra("garnebex.grid_set_signature_response", xe.ToString());
						context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				// TokenActivity listens for this action and reads the dates from
				// "garnebex.unsigneddates".
				case (int)ActivityID.REQ_LOGBOOK_SUBMITTNG_UNSIGNEDDATES:
					{
							Intent i = new Intent("GARNEBEX_UNSIGNEDDATES");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.unsigneddates", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.RSP_LOCATIONS:
					{

							Intent i = new Intent("GARNEBEX_LOCATIONS");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.locations", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				// Unbraced like GET_DISTANCE, hence the distinct local name.
				case (int)ActivityID.RSP_TRIPINFO:
						Intent tripInfoIntent = new Intent("GARNEBEX_TRIPINFO");
						tripInfoIntent.SetPackage(context.PackageName);
						tripInfoIntent.PutExtra("garnebex.tripinfo", xe.ToString());
						context.SendBroadcast(tripInfoIntent);
					break;
				#endregion

				#region
				case (int)ActivityID.RSP_SENDCODRIVER:
					{
							Intent i = new Intent("GARNEBEX_CODRIVER");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.codriver", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				// Uses the same extra key as the co-driver case, so a GARNEBEX_SETEQUIPMENT
				// listener must read "garnebex.codriver" to get the payload.
				case (int)ActivityID.RSP_SETEQUIPMENT:
					{
							Intent i = new Intent("GARNEBEX_SETEQUIPMENT");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.codriver", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.RSP_EQUIPMENT_LIST:
					{
							Intent i = new Intent("GARNEBEX_EQUIPMENTLIST");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.equipmentlist", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.RSP_JOBREFID:
					{
							Intent i = new Intent("GARNEBEX_JOBREFID");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.jobrefid", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.GRID_HOURSAVAILABLE:
					{
							Intent i = new Intent("GARNEBEX_GRID_AVAILABLEHOURS");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.hoursAvailableEvent", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.RSP_LOGIN_DOWNLOADFINISHED:
					{
							Intent i = new Intent("GARNEBEX_LOGIN_DOWNLOADFINISHED");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.downloadFinishedResponse", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.EVENT_DVIRCATEGORY:
					{
							Intent i = new Intent("GARNEBEX_DVIR_CATEGORY");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.dvir_category", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				case (int)ActivityID.GRID_DVIRLIST:
					{
							Intent i = new Intent("GARNEBEX_DVIR_LIST");
							i.SetPackage(context.PackageName);
							i.PutExtra("garnebex.dvir_list", xe.ToString());
							context.SendBroadcast(i);
					}
					break;
				#endregion

				#region
				// Acknowledgement only: the broadcast carries no extra, so listeners learn just
				// that the event arrived, not its content.
				case (int)ActivityID.EVENT_SUBMITDVIR:
					{
							Intent i = new Intent("GARNEBEX_SUBMITDVIR_ACK");
							i.SetPackage(context.PackageName);
							context.SendBroadcast(i);
					}
					break;
				#endregion
				}
			} 
		}

		#endregion
	}
}
