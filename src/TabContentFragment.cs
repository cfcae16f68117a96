/*
 * Defines four tab fragments that each inflate their own layout; only the graph fragment adds
 * behaviour, building an OxyPlot model for a 24-hour duty-status grid. Its vertical axis spans 0
 * to 4 with gridlines at 1, 2 and 3, giving four bands labelled by status at their centers. Its
 * horizontal axis spans 0 to 24 with a line every hour.
 */
using System;

using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.XamarinAndroid;
using Android.Graphics;
using Android.Text;
using System.Xml.Serialization;

namespace wlandroidui
{
	public class GraphContentFragment : Fragment
	{
		View mContentView = null;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{  
			// Inflated with no parent; the view is kept in mContentView and returned as the
			// fragment's content.
			mContentView = inflater.Inflate(Resource.Layout.tab_graph_content, null);

			var plotView = mContentView.FindViewById<OxyPlot.XamarinAndroid.PlotView> (Resource.Id.simpleGraphView);
			var model = new PlotModel ();
			model.Background = OxyColors.Black;
			model.TextColor = OxyColors.White;
			model.PlotAreaBorderColor = OxyColors.White;

			// Index order sets the band order from the bottom: the band from 0 to 1 is On Duty and
			// the band from 3 to 4 is Off Duty.
			var status = new string[]{"On Duty", "Driving", "Sleeper", "Off Duty"};

			// A step of 0.5 puts a label position at every half unit. The formatter blanks whole
			// numbers, so only band centers carry text, and MajorTickSize 0 hides the tick marks.
			// For example, x = 1.5 gives 15 % 10 = 5 and status[Convert.ToInt32(1.0)] = Driving,
			// while x = 2 gives 0 and an empty label.
			var leftAxis = new LinearAxis
			{
				// GRID
				ExtraGridlines = new[] { 1.0, 2, 3 },
				ExtraGridlineStyle = LineStyle.Solid,
				ExtraGridlineColor = OxyColors.LightGray,

				// MAJOR TICK
				MajorTickSize = 0,

				// AXIS RANGE SETTINGS
				Maximum = 4.0,
				Minimum = 0.0,
				MajorStep = 0.5,
				MinorStep = 0.5,

				// AXIS PLACEMENT OPTIONS
				Position = AxisPosition.Left,

				//NON SCROLLING
				IsZoomEnabled = false,
				IsPanEnabled = false,

				// Fonts, Colors
				TextColor = OxyColors.White, 
				AxislineColor = OxyColors.White, 
				LabelFormatter =  x => { return ((x * 10) % 10) == 5 ? status[Convert.ToInt32(x-0.5)] : "" ; }, 

				FontSize = 10
			};

			model.Axes.Add (leftAxis);

			// Zoom and pan are off on both axes, so the fixed 0 to 24 range always shows the whole
			// day.
			var bottomAxis = new LinearAxis
			{
				// GRIDs
				MajorGridlineStyle = LineStyle.Solid,
				MinorGridlineStyle = LineStyle.Dot,
				MajorGridlineColor = OxyColors.LightGray,
				MinorGridlineColor = OxyColors.DimGray,
				                                        
				// AXIS RANGE SETTINGS
				Maximum = 24.0,
				Minimum = 0.0,
				MajorStep = 1.0,
				MinorStep = 0.25,  //tick각 사이에 3개의 tick을 더 그려줌

				// AXIS PLACEMENT OPTIONS
				Position = AxisPosition.Bottom,

				// NON SCROLLING
				IsZoomEnabled = false,
				IsPanEnabled = false,

				FontSize =8,

				TextColor = OxyColors.White, 
			};

			model.Axes.Add (bottomAxis);

			// Assigning the model to the PlotView makes it render these axes; no series are added
			// here.
			plotView.Model = model;

			return mContentView;
		}
	}

	/// <summary>
	/// Like the two fragments below, only inflates its layout; its OnCreate and OnActivityCreated
	/// overrides just call the base.
	/// </summary>
	public class TripInfoContentFragment : Fragment
	{
		View mContentView = null;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{  
			mContentView = inflater.Inflate(Resource.Layout.tab_tripinfo_content, null);

			return mContentView;
		}
	}


	public class RemarksContentFragment : Fragment
	{
		View mContentView = null;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{  
			mContentView = inflater.Inflate(Resource.Layout.tab_remarks_content, null);

			return mContentView;
		}
	}


	public class TokenContentFragment : Fragment
	{
		View mContentView = null;

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override void OnActivityCreated (Bundle savedInstanceState)
		{
			base.OnActivityCreated (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{  
			mContentView = inflater.Inflate(Resource.Layout.tab_token_content, null);

			return mContentView;
		}
	}

}
