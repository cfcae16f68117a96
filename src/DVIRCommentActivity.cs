/*
 * Lets the user view or edit the free-text comment attached to one defect of one inspection.
 * OnCreate reads the defect description and four identifying strings from the launching intent. It
 * loads any stored comment from the application object and locks the editor when the read-only
 * flag is set. The save menu item writes the edited text back under the same four keys, then
 * closes the screen.
 */
using System.Xml.Serialization;

using Android.OS;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.PM;
using Android.Util;

using Garnebex;

namespace wlandroidui
{
	[Activity (Label = "Inspection Comments", ScreenOrientation = ScreenOrientation.Portrait)]			
	public class DVIRCommentActivity : Activity
	{
		/// <summary>
		/// Together with the equipment ID and inspection time below, these strings form the key for
		/// reading and writing the comment, so load and save reach the same entry.
		/// </summary>
		private string m_categoryIndex;
		private string m_defectIndex;
		private string m_equipId;
		private string m_insTime;
		private bool m_readOnly;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			RequestWindowFeature (WindowFeatures.ActionBar);
            SetContentView(Resource.Layout.ActivityDVIRComment);

			ActionBar.SetDisplayShowHomeEnabled(true);
			ActionBar.SetHomeButtonEnabled (true);
			ActionBar.SetDisplayHomeAsUpEnabled (true);
	
			string defectDesc = Intent.GetStringExtra (Common.m_keyDefectDesc);
			m_defectIndex = Intent.GetStringExtra (Common.m_keyDefectIndex);
			m_categoryIndex = Intent.GetStringExtra (Common.m_keyCategoryIndex);
			m_equipId = Intent.GetStringExtra (Common.m_keyEquipId);
			m_insTime = Intent.GetStringExtra (Common.m_keyDVIRInsTime);
			// Defaults to false, so callers that omit the flag get an editable screen.
			m_readOnly = Intent.GetBooleanExtra (Common.m_keyDVIRReadOnly, false);
			TextView titleText = FindViewById<TextView> (Resource.Id.textTitle); 
			titleText.Text = defectDesc; 

			EditText commentText = FindViewById<EditText> (Resource.Id.editDVIRComment);
			commentText.Text = 	((GarnebexApplication)(this.Application)).GetDVIRComment (m_insTime, m_equipId, m_categoryIndex, m_defectIndex);			
			commentText.Enabled = !m_readOnly;
		}

		public override bool OnCreateOptionsMenu (IMenu menu)
		{
			// In read-only mode the save item is never added, so only Home remains and nothing is
			// written back.
			if (!m_readOnly)
			{
				MenuInflater.Inflate(Resource.Menu.menu_save, menu); 
			}
			return base.OnCreateOptionsMenu (menu);
		}

		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			switch (item.ItemId)
			{		
			// Closes without saving, which drops any unsaved edits.
			case Android.Resource.Id.Home:
				this.Finish ();
				return true;
			case Resource.Id.save:
				EditText commentText = FindViewById<EditText>(Resource.Id.editDVIRComment);
				((GarnebexApplication)(this.Application)).SetDVIRComment (m_insTime, m_equipId, m_categoryIndex, m_defectIndex, commentText.Text); 
				this.Finish ();
				return true;
			default:
				return base.OnOptionsItemSelected (item);
			}
		}
	}
}
