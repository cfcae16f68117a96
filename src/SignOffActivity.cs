/*
 * Captures a driver's signature on a landscape pad and uses it either to sign a log day or to
 * complete a DVIR. When the intent says the item is already signed, the stored points are redrawn
 * read-only and the buttons are hidden. Points are stored as text scaled to density-independent
 * units, so a signature replays at the same size on screens of different density. A log-day
 * signature is sent at once and confirmed by a broadcast to the nested receiver. A DVIR signature
 * is written into the matching cached inspection and handed to the application as a command
 * string, and then the screen closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Security;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;

using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "Sign Off", ScreenOrientation = ScreenOrientation.Landscape)]
	public class SignOffActivity : Activity
	{
		private SignOffReceiver m_receiver;
		private IntentFilter m_intentFilter;
		private SignaturePad.SignaturePadView m_signaturePad;
		/// <summary>
		/// Read from the is_divr extra; it picks the event id and whether the signature goes to a
		/// DVIR or to a log day.
		/// </summary>
		private bool m_isDVIR;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
			SetContentView (Resource.Layout.SignOff);

			ActionBar.SetDisplayShowHomeEnabled (false);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);

			m_isDVIR = Intent.GetBooleanExtra ("garnebex.is_divr", false);
			m_signaturePad = FindViewById<SignaturePad.SignaturePadView> (Resource.Id.signOff_pad);
			Button btnSave = FindViewById<Button> (Resource.Id.signOff_btnSave);
			Button btnClear = FindViewById<Button> (Resource.Id.signOff_btnClear);
			btnSave.Click += SaveClick;
			btnClear.Click += (object sender, EventArgs e) => m_signaturePad.Clear ();

			if (Intent.GetBooleanExtra ("garnebex.is_signed", false)) {
				// Points are kept as "x,y;" in density independent units
				float density = Resources.DisplayMetrics.Density;
				string signatureData = ((GarnebexApplication)Application).SignatureData ?? "";
				List<System.Drawing.PointF> points = new List<System.Drawing.PointF> ();
				// With density 2, a stored "150.5,75;" redraws at pixel (301, 150). The empty
				// entry after a trailing ";" is dropped by RemoveEmptyEntries.
				foreach (string pointData in signatureData.Split (new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)) {
					string[] xy = pointData.Split (',');
					points.Add (new System.Drawing.PointF (Convert.ToSingle (xy[0], CultureInfo.InvariantCulture) * density, Convert.ToSingle (xy[1], CultureInfo.InvariantCulture) * density));
				}
				m_signaturePad.LoadPoints (points.ToArray ());
				// Disabling the pad and hiding Save and Clear leave this mode view-only.
				m_signaturePad.Enabled = false;
				btnSave.Visibility = ViewStates.Gone;
				btnClear.Visibility = ViewStates.Gone;
			}

			m_receiver = new SignOffReceiver ();
			m_intentFilter = new IntentFilter ();
			m_intentFilter.AddAction ("GARNEBEX_GRID_SETSIGNATURE");
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{
			case Android.Resource.Id.Home:
				this.Finish ();
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}

		protected override void OnPause ()
		{
			base.OnPause ();
			this.UnregisterReceiver (m_receiver);
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			this.RegisterReceiver (m_receiver, m_intentFilter, ReceiverFlags.NotExported);
		}

		void SaveClick (object sender, EventArgs e)
		{
			// A blank pad is refused before anything is built or sent.
			if (m_signaturePad.IsBlank) {
				Toast.MakeText (this, "Please sign before saving.", ToastLength.Short).Show ();
				return;
			}

			float density = Resources.DisplayMetrics.Density;
			StringBuilder signatureData = new StringBuilder ();
			// The reverse of the loading step: pixels are divided by the density and rounded to
			// one decimal, so (301, 150) at density 2 gives "150.5,75;".
			foreach (System.Drawing.PointF p in m_signaturePad.Points) {
				signatureData.Append (String.Format (CultureInfo.InvariantCulture, "{0:0.#},{1:0.#};", p.X / density, p.Y / density));
			}

			GarnebexApplication app = (GarnebexApplication)Application;
			// Both paths use the same header; only the event id differs.
			string header = String.Format ("<Event Id=\"{0}\" Tag=\"2\" Channel=\"{1}\" UserId=\"{2}\" Password=\"{3}\">", m_isDVIR ? (int)ActivityID.EVENT_SUBMITDVIR : (int)ActivityID.REQ_SETSIGNATURE, app.Channel, SecurityElement.Escape (app.UserID), SecurityElement.Escape (app.Password));

			if (m_isDVIR) {
				string equipId = Intent.GetStringExtra (Common.m_keyEquipId);
				string insTime = Intent.GetStringExtra (Common.m_keyDVIRInsTime);
				// First needs a cached inspection with this equipment id and time, and throws
				// InvalidOperationException when there is none. The matched inspection is marked
				// signed and given the driver signature, whose date is the {0} placeholder.
				Inspection inspection = app.Inspections.First (item => item.EquipmentId == equipId && item.InsTime == insTime);
				inspection.Signed = "true";
				inspection.Signature = new Signature { Date = "{0}", SignatureType = "Driver", SignatureData = signatureData.ToString () };

				StringWriter writer = new StringWriter ();
				XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces ();
				// The empty prefix mapping and the omitted XML declaration keep the serialized
				// inspection a bare element that can sit inside the Event string.
				namespaces.Add ("", "");
				using (XmlWriter xmlWriter = XmlWriter.Create (writer, new XmlWriterSettings { OmitXmlDeclaration = true })) {
					new XmlSerializer (typeof(Inspection)).Serialize (xmlWriter, inspection, namespaces);
				}
				// DVIR's sign-off formats the command with the signing time, so only its {0} stays a placeholder
				string command = (header + writer.ToString () + "</Event>").Replace ("{", "{{").Replace ("}", "}}").Replace ("<Date>{{0}}</Date>", "<Date>{0}</Date>");
				// For example, a note "a{b}" becomes "a{{b}}" while <Date>{0}</Date> is kept, so
				// composite formatting with a time gives back "a{b}" together with the filled-in
				// date.
				app.AddSignedDVIR (command);
				Finish ();
			} else {
				// Log-day signing sends the date from the intent as it was given; success is
				// reported by the set-signature broadcast.
				string strEvent = header + "<Date>" + Intent.GetStringExtra ("garnebex.date") + "</Date><SignatureType>Driver</SignatureType><SignatureData>" + signatureData + "</SignatureData></Event>";
				CoreProcessCommand.Send (this, strEvent);
			}
		}

		private class SignOffReceiver : BroadcastReceiver
		{
			public override void OnReceive (Context context, Intent intent)
			{
				if (intent.Action == "GARNEBEX_GRID_SETSIGNATURE") {
					XmlSerializer serializer = new XmlSerializer (typeof(EventResponse));
					EventResponse eventResponse = (EventResponse)serializer.Deserialize (new StringReader (intent.GetStringExtra ("garnebex.grid_set_signature_response")));
					// ACK sets the application's MoveToNextLog flag and closes the screen; any
					// other reply is shown in a toast and the pad stays open.
					if (eventResponse.Response == Common.m_strACK) {
						((GarnebexApplication)((SignOffActivity)context).Application).MoveToNextLog = true;
						((SignOffActivity)context).Finish ();
					} else {
						Toast.MakeText (context, eventResponse.Value, ToastLength.Long).Show ();
					}
				}
			}
		}
	}
}
