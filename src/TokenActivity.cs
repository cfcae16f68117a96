/*
 * Screen that shows an inspection token fetched through the core processor service. OnCreate
 * registers a private receiver, reads user ID, password, channel and date from the launching
 * Intent, and asks for unsigned dates; when the reply lists no dates, the receiver sends a second
 * event built from the same stored values. A token reply whose Response is "ACK" then fills and
 * reveals the token views. The receiver is registered in OnCreate and unregistered in OnDestroy.
 */
using System;
using System.IO;

using Android.Content;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Widget;
using Android.Views;
using Android.App;
using System.Xml.Serialization;
using System.Security;
using Android.Util;
using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "Token", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]			
	public class TokenActivity : Activity
	{
		#region Constant

		#endregion

		#region Fields

		private int m_channel = -1;
		private string m_userID;
		private string m_password;
		private string m_date;
		private TokenReceiver m_receiver;

		#endregion

		#region Methods

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Create your application here

			Window.RequestFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.Token);

			this.ActionBar.SetDisplayShowHomeEnabled (true);
			this.ActionBar.SetHomeButtonEnabled (true);
			this.ActionBar.SetDisplayHomeAsUpEnabled (true);

			m_receiver = new TokenReceiver ();
			IntentFilter filter = new IntentFilter ();
			filter.AddAction ("GARNEBEX_UNSIGNEDDATES");
			filter.AddAction ("GARNEBEX_GRID_INSPECTIONTOKEN");

			// Registered before the request goes out so the reply broadcast cannot arrive with no
			// receiver; NotExported keeps broadcasts from other apps out.
			RegisterReceiver (m_receiver, filter, ReceiverFlags.NotExported);

			m_userID = Intent.GetStringExtra ("garnebex.userId");
			m_password = Intent.GetStringExtra ("garnebex.password");
			//Assign the driver channel value
			m_channel = Intent.GetIntExtra ("garnebex.channel", -1);
			//Assign the date value
			m_date = Intent.GetStringExtra ("garnebex.date");

			//Create GetUnsignedDates output format
			string str = "<Event Id=\"{4}\" Tag=\"{5}\" Channel=\"{0}\" UserId=\"{2}\" Password=\"{3}\"><Date>{1}</Date></Event>";
		
			//Send the command GetUnsignedDates to core process
			string outputText;

			// Placeholders are numbered out of order: {4} and {5} take the Id and Tag, {0} the
			// channel and {1} the date; the channel is -1 when the launching Intent lacked it, and
			// only user ID and password are escaped.
			outputText = string.Format(str, m_channel, m_date, SecurityElement.Escape(m_userID), SecurityElement.Escape(m_password), (int)ActivityID.REQ_LOGBOOK_SUBMITTNG_UNSIGNEDDATES, (int)ActivityID.TAG);
			// Builds the service Intent with literal action and extra key strings rather than the
			// Common fields that CoreProcessCommand.Send uses.
			Intent intent = new Intent("com.garnebex.logbook.CoreprocessorService");
			intent.SetPackage(Common.m_pkgCoreProcessor);
            intent.PutExtra("extra", outputText);
			StartService(intent);
		}

		protected override void OnDestroy ()
		{
			// Pairs with the RegisterReceiver call in OnCreate; without it the receiver
			// registration would outlive the activity.
			UnregisterReceiver (m_receiver);
			base.OnDestroy ();
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId) 
			{	
			case Android.Resource.Id.Home:
				// The action-bar home button, enabled in OnCreate, closes the screen.
				Finish ();
				return true;
			}

			return base.OnOptionsItemSelected (item);
		}

		#endregion

		#region Receiver

		private class TokenReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{
				if (intent.Action == "GARNEBEX_GRID_INSPECTIONTOKEN") 
				{
					string tokenXml = intent.GetStringExtra ("garnebex.grid_token");
					XmlSerializer serializer = new XmlSerializer (typeof(InspectionTokenEvent));
					// Deserialize throws on a missing extra or on XML that does not match
					// InspectionTokenEvent's mapping; nothing here catches it.
					InspectionTokenEvent tokenEvent = (InspectionTokenEvent)serializer.Deserialize (new StringReader (tokenXml));

					if (tokenEvent.Response == "ACK") 
					{
						// The cast holds because the receiver is registered through the activity's
						// RegisterReceiver, so the context handed to OnReceive is that activity.
						TokenActivity activity = (TokenActivity)context;

						TextView tokenText = activity.FindViewById<TextView> (Resource.Id.txtToken);
						tokenText.SetTextSize (ComplexUnitType.Dip, 60f);
						tokenText.Text = tokenEvent.Token.Value;

						TextView expiryText = activity.FindViewById<TextView> (Resource.Id.txtTokenExpiry);
						expiryText.Visibility = ViewStates.Visible;
						// Expiry text is shown as delivered, with no date parsing or formatting.
						expiryText.Text = "Expired on " + tokenEvent.Token.Expiry;

						TextView infoText = activity.FindViewById<TextView> (Resource.Id.txtTokenInfo);
						infoText.Visibility = ViewStates.Visible;
					}
				} 
				else if (intent.Action == "GARNEBEX_UNSIGNEDDATES") 
				{
					string datesXml = intent.GetStringExtra ("garnebex.unsigneddates");
					XmlSerializer serializer = new XmlSerializer (typeof(UnsignedDatesEvent));
					UnsignedDatesEvent datesEvent = (UnsignedDatesEvent)serializer.Deserialize (new StringReader (datesXml));

					//Request the inspection token only when no date is left unsigned
					if (datesEvent.Dates == null || datesEvent.Dates.Length == 0) 
					{
						TokenActivity activity = (TokenActivity)context;

						string str = "<Event Id=\"210\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\"/>";
						// Reuses the credentials and channel stored by OnCreate, so this event
						// goes to the same account and channel as the unsigned-dates request.
						string outputText = string.Format (str, activity.m_channel, SecurityElement.Escape (activity.m_userID), SecurityElement.Escape (activity.m_password));

						Intent serviceIntent = new Intent ("com.garnebex.logbook.CoreprocessorService");
						serviceIntent.SetPackage (Common.m_pkgCoreProcessor);
						serviceIntent.PutExtra ("extra", outputText);
						activity.StartService (serviceIntent);
					}
				}
			}
		}

		#endregion
	}
}
