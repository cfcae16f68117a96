/*
 * Drives login as a two-step exchange with the core processor over intents and broadcasts.
 * Pressing Login sends an event 1 and waits. The GARNEBEX_LOGIN_SET_CONNECTION broadcast carries
 * the assigned channel, which is stored and then used by Login to send event 200 with the typed
 * credentials. The GARNEBEX_LOGIN_SAVE_ACCOUNT broadcast carries the XML reply: on ACK the
 * credentials and channel go into the application object, the user name is saved to preferences
 * and GridActivity replaces this task; otherwise the button is re-enabled and an error toast is
 * shown.
 */
using System;
using System.Threading;
using System.IO;
using System.Security;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Util;
using Android.Text.Method;
using System.Xml.Serialization;
using Java.Lang;
using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
	public class LoginActivity : Activity
	{
		string m_userId;
		string m_password;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			Window.RequestFeature (WindowFeatures.NoTitle);
			SetContentView (Resource.Layout.Login);

			// Prefills the user ID with the name saved after the last successful login.
			ISharedPreferences prefs = GetSharedPreferences ("garnebex.pref_username", FileCreationMode.Private);
			if (prefs.Contains ("username")) {
				EditText edittext = FindViewById<EditText> (Resource.Id.Login_userId);
				edittext.Text = prefs.GetString ("username", "");
			}

			EditText pwd = FindViewById<EditText> (Resource.Id.Login_password);
			pwd.TransformationMethod = new PasswordTransformationMethod ();

			Button btnLogin = FindViewById<Button> (Resource.Id.Login_btnLogin);
			btnLogin.Click += (o, e) => {
				// Disabling the button stops repeat presses while the exchange runs; only a failed
				// reply re-enables it.
				btnLogin.Enabled = false;
				btnLogin.Text = "Waiting for Connecting...";

				Intent service = new Intent ("com.garnebex.logbook.CoreprocessorService");
				service.SetPackage (Common.m_pkgCoreProcessor);
				service.PutExtra ("extra", "<Event Id=\"1\" Name=\"Garnebex\" Token=\"YOUR_APP_TOKEN\" Version=\"1.0\" Tag=\"2\" Port=\"0\"/>");
				StartService (service);
			};

			Button btnCancel = FindViewById<Button> (Resource.Id.Login_btnCancel);
			btnCancel.Click += (o, e) => {
				Finish ();
			};

			m_receiver = new LoginReceiver ();
			IntentFilter filter = new IntentFilter ();
			filter.AddAction ("GARNEBEX_LOGIN_SET_CONNECTION");
			filter.AddAction ("GARNEBEX_LOGIN_SAVE_ACCOUNT");
			// Registered here and removed in OnDestroy, so replies are received only while this
			// activity exists.
			RegisterReceiver (m_receiver, filter, ReceiverFlags.NotExported);
		}

		protected override void OnDestroy ()
		{
			UnregisterReceiver (m_receiver);
			base.OnDestroy ();
		}

		LoginReceiver m_receiver;

		/// <summary>
		/// Stays -1 until the connection broadcast supplies a channel; -1 is also the fallback when
		/// that extra is missing.
		/// </summary>
		int m_channel = -1;
		private class LoginReceiver: BroadcastReceiver
		{
			/// <summary>
			/// The receiver is registered on the activity, so context is cast back to LoginActivity
			/// to reach its fields and views.
			/// </summary>
			public override void  OnReceive (Context context, Intent intent) {
				if (intent.Action == "GARNEBEX_LOGIN_SET_CONNECTION") {
					((LoginActivity)context).m_channel = intent.GetIntExtra ("garnebex_channel", -1);
					((GarnebexApplication)((LoginActivity)context).Application).Channel = ((LoginActivity)context).m_channel;
					((LoginActivity)context).Login ();
				} 
				else if (intent.Action == "GARNEBEX_LOGIN_SAVE_ACCOUNT") {
					string response  = intent.GetStringExtra("garnebex.loginResponse");
					var xmlReader = new XmlSerializer (typeof(EventResponse));
					var eventResponse = (EventResponse) xmlReader.Deserialize(new StringReader(response));

					// Any response other than exactly "ACK" counts as a failure.
					if (eventResponse.Response == "ACK") {
						((LoginActivity)context).m_userId  = ((LoginActivity)context).FindViewById<EditText> (Resource.Id.Login_userId).Text;
						((LoginActivity)context).m_password  = ((LoginActivity)context).FindViewById<EditText> (Resource.Id.Login_password).Text;

						((GarnebexApplication)((LoginActivity)context).Application).Channel = ((LoginActivity)context).m_channel;
						((GarnebexApplication)((LoginActivity)context).Application).UserID = ((LoginActivity)context).m_userId;
						((GarnebexApplication)((LoginActivity)context).Application).Password = ((LoginActivity)context).m_password;
					
						ISharedPreferences prefs = context.GetSharedPreferences ("garnebex.pref_username", FileCreationMode.Private);
						ISharedPreferencesEditor editor = prefs.Edit();
						editor.PutString("username", ((LoginActivity)context).m_userId);
						// Commit writes synchronously, so the name is stored before the next
						// activity starts.
						editor.Commit();
						
						Intent nextActivity = new Intent (context, typeof(GridActivity));
						nextActivity.PutExtra ("garnebex.userId", ((LoginActivity)context).m_userId);
						nextActivity.PutExtra ("garnebex.password", ((LoginActivity)context).m_password);
						nextActivity.PutExtra ("garnebex.channel", ((LoginActivity)context).m_channel);
						// NewTask with ClearTask drops this activity and everything below it, so
						// Back from GridActivity does not return to the login screen.
						nextActivity.SetFlags (ActivityFlags.NewTask | ActivityFlags.ClearTask);
						context.StartActivity (nextActivity);
					} else {
						Button btnLogin = ((LoginActivity)context).FindViewById<Button> (Resource.Id.Login_btnLogin);
						btnLogin.Enabled = true;
						btnLogin.Text = "Login";
						string text = "Login failed. Please try later.";
						// Short server messages, under 100 characters, replace the generic text.
						if(eventResponse.Value.Length < 100) {
							text = eventResponse.Value;
						}
						Toast toast = Toast.MakeText (context, text, ToastLength.Long);
						toast.SetGravity (GravityFlags.Center, 0, 0);
						toast.Show ();
					}
				}
			}
		}
		
		void Login (){
			Button btnLogin = FindViewById<Button> (Resource.Id.Login_btnLogin);
			btnLogin.Text = "Waiting for Validation...";

			string command = "<Event Id=\"200\" Tag=\"2\" Channel=\"{0}\" UserId=\"{1}\" Password=\"{2}\" Driver=\"True\" Timeout=\"60\"/>";
			// SecurityElement.Escape turns characters such as < and " into XML entities, so typed
			// text stays inside its attribute value.
			command = string.Format (command, m_channel, SecurityElement.Escape (FindViewById<EditText> (Resource.Id.Login_userId).Text), SecurityElement.Escape (FindViewById<EditText> (Resource.Id.Login_password).Text));
			var serv = new Intent ("com.garnebex.logbook.CoreprocessorService");
			serv.SetPackage (Common.m_pkgCoreProcessor);
			serv.PutExtra ("extra", command);
			StartService (serv);
		}


	}
}
