// Stand-in for OxyPlot.XamarinAndroid's PlotView (holding a real OxyPlot PlotModel) and the SignaturePad
// component's SignaturePadView (holding the points drawn on it).
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Views;
using Android.Widget;
using OxyPlot;
using OxyPlot.Series;

namespace OxyPlot.XamarinAndroid
{
	public class PlotView : View
	{
		public PlotView (Context context) : base (context) { }
		public PlotModel Model { get; set; }
		/// <summary>
		/// Only updates the model, while OxyPlot's PlotView also invalidates the view so it is
		/// redrawn.
		/// </summary>
		public void InvalidatePlot (bool updateData = true) { ((IPlotModel)Model)?.Update (updateData); }

		// The series' points and, for each axis, the labels at its major steps.
		internal override void Dump (StringBuilder sb, string indent)
		{
			base.Dump (sb, indent);
			if (Model == null)
				return;
			static string F (double d) => d.ToString ("0.##", CultureInfo.InvariantCulture);
			foreach (Series.Series s in Model.Series)
				sb.Append (indent).Append ("  series: ").AppendLine (s is LineSeries ls ? string.Join (" ", ls.Points.Select (p => p.IsDefined () ? F (p.X) + "," + F (p.Y) : "|")) : s.GetType ().Name);
			foreach (Axes.Axis a in Model.Axes) {
				double min = double.IsNaN (a.Minimum) ? a.ActualMinimum : a.Minimum, max = double.IsNaN (a.Maximum) ? a.ActualMaximum : a.Maximum;
				double step = a.MajorStep > 0 ? a.MajorStep : a.ActualMajorStep;
				var labels = new List<string> ();
				for (int i = 0; step > 0 && min + i * step <= max + step / 1000; i++) {
					double x = min + i * step;
					string label = a.LabelFormatter != null ? a.LabelFormatter (x) : F (x);
					if (!string.IsNullOrEmpty (label))
						labels.Add (F (x) + "=" + label);
				}
				sb.Append (indent).Append ("  axis ").Append (a.Position).Append (": ").AppendLine (string.Join ("; ", labels));
			}
		}
	}
}

namespace SignaturePad
{
	public class SignaturePadView : View
	{
		readonly List<PointF> m_points = new List<PointF> ();

		public SignaturePadView (Context context) : base (context)
		{
			Caption = new TextView (context);
			SignaturePrompt = new TextView (context);
			BackgroundImageView = new ImageView (context);
		}

		public TextView Caption { get; }
		public TextView SignaturePrompt { get; }
		public ImageView BackgroundImageView { get; }
		public Android.Graphics.Color BackgroundColor { get; set; }
		public Android.Graphics.Color StrokeColor { get; set; }
		public PointF[] Points => m_points.ToArray ();
		public bool IsBlank => m_points.Count == 0;
		public void LoadPoints (PointF[] points) { m_points.Clear (); m_points.AddRange (points ?? new PointF[0]); }
		public void Clear () { m_points.Clear (); }
		internal void Draw (IEnumerable<PointF> stroke) { m_points.AddRange (stroke); }

		internal override string ScreenText => Caption.Text;
		internal override string ScreenState => IsBlank ? " blank" : " points=" + string.Join (";", m_points.Select (p => p.X.ToString (CultureInfo.InvariantCulture) + "," + p.Y.ToString (CultureInfo.InvariantCulture)));
	}
}
