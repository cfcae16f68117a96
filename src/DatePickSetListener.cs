using System;
using Android.App;
using Android.Widget;

namespace wlandroidui
{
	/// <summary>
	/// Writes the date picked in a date picker dialog into its TextView as yyyy/MM/dd.
	/// </summary>
	public class DatePickSetListener : Java.Lang.Object, DatePickerDialog.IOnDateSetListener
	{
		private TextView m_textView;

		public DatePickSetListener (TextView textView)
		{
			m_textView = textView;
		}

		public void OnDateSet (DatePicker view, int year, int monthOfYear, int dayOfMonth)
		{
			m_textView.Text = new DateTime (year, monthOfYear + 1, dayOfMonth).ToString ("yyyy/MM/dd");
		}
	}
}
