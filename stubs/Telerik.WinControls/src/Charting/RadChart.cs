// Stand-in for the Telerik charting control, written from the call sites in this repository only.
// A plain line chart drawn with GDI+: title, axes with labels, one polyline per series and a
// legend. Save writes the chart as an image file in the format its extension names.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Telerik.Charting;
using Telerik.Charting.Styles;

namespace Telerik.Charting.Styles
{
	/// <summary>How axis values are written: General as numbers, ShortTime as times of day (values are OLE Automation dates).</summary>
	public enum ChartValueFormat
	{
		/// <summary>
		/// Only two value formats exist in this stub, and the axes draw only these two: ShortTime
		/// as times of day and everything else as plain numbers. Telerik's ChartValueFormat also
		/// has currency, percent and date formats, among others.
		/// </summary>
		General,
		ShortTime,
	}

	public enum AlignedPositions
	{
		/// <summary>
		/// Only TopRight exists here. The legend is always drawn in the top right corner of the
		/// plot area, whatever Position holds, whereas Telerik places the legend by its
		/// AlignedPosition, which can be any side or corner.
		/// </summary>
		TopRight,
	}
}

namespace Telerik.Charting
{
	/// <summary>The stand-in draws every series as a line.</summary>
	public enum ChartSeriesType
	{
		Line,
	}

	public class ChartSeriesItem
	{
		public double XValue { get; set; }

		public double YValue { get; set; }
	}

	/// <summary>Stored only: point labels are not drawn.</summary>
	public class LabelAppearance
	{
		public bool Visible { get; set; }

		/// <summary>The angle of axis labels, in degrees.</summary>
		public float RotationAngle { get; set; }
	}

	public class SeriesAppearance
	{
		private readonly LabelAppearance labelAppearance = new LabelAppearance();

		public LabelAppearance LabelAppearance
		{
			get { return this.labelAppearance; }
		}
	}

	public class ChartSeries
	{
		private readonly List<ChartSeriesItem> items = new List<ChartSeriesItem>();
		private readonly SeriesAppearance appearance = new SeriesAppearance();

		public ChartSeries(string name, ChartSeriesType type)
		{
			this.Name = name;
			this.Type = type;
		}

		public string Name { get; set; }

		public ChartSeriesType Type { get; set; }

		public List<ChartSeriesItem> Items
		{
			get { return this.items; }
		}

		public SeriesAppearance Appearance
		{
			get { return this.appearance; }
		}
	}

	public class TextBlock
	{
		public string Text { get; set; }
	}

	public class ChartTitle
	{
		private readonly TextBlock textBlock = new TextBlock();

		public TextBlock TextBlock
		{
			get { return this.textBlock; }
		}
	}

	public class ChartAxisLabel
	{
		private readonly TextBlock textBlock = new TextBlock();

		public TextBlock TextBlock
		{
			get { return this.textBlock; }
		}

		public bool Visible { get; set; }
	}

	public class AxisAppearance
	{
		private readonly LabelAppearance labelAppearance = new LabelAppearance();

		public ChartValueFormat ValueFormat { get; set; }

		public LabelAppearance LabelAppearance
		{
			get { return this.labelAppearance; }
		}
	}

	/// <summary>An axis: from the data (AutoScale) or from the range given to AddRange.</summary>
	public class ChartAxis
	{
		private readonly AxisAppearance appearance = new AxisAppearance();
		private readonly ChartAxisLabel axisLabel = new ChartAxisLabel();

		public ChartAxis()
		{
			this.AutoScale = true;
		}

		public AxisAppearance Appearance
		{
			get { return this.appearance; }
		}

		public ChartAxisLabel AxisLabel
		{
			get { return this.axisLabel; }
		}

		public bool AutoScale { get; set; }

		internal bool HasRange { get; private set; }

		internal double MinValue { get; private set; }

		internal double MaxValue { get; private set; }

		internal double Step { get; private set; }

		public void AddRange(double minValue, double maxValue, double step)
		{
			this.MinValue = minValue;
			this.MaxValue = maxValue;
			this.Step = step;
			this.HasRange = true;
		}
	}

	public class ChartPlotArea
	{
		private readonly ChartAxis xAxis = new ChartAxis();
		private readonly ChartAxis yAxis = new ChartAxis();

		public ChartAxis XAxis
		{
			get { return this.xAxis; }
		}

		public ChartAxis YAxis
		{
			get { return this.yAxis; }
		}
	}

	public class ChartPosition
	{
		public AlignedPositions AlignedPosition { get; set; }
	}

	public class LegendAppearance
	{
		private readonly ChartPosition position = new ChartPosition();

		public ChartPosition Position
		{
			get { return this.position; }
		}
	}

	public class ChartLegend
	{
		private readonly LegendAppearance appearance = new LegendAppearance();

		public LegendAppearance Appearance
		{
			get { return this.appearance; }
		}
	}
}

namespace Telerik.WinControls.UI
{
	/// <summary>
	/// A line chart that is drawn into an image file (nothing in the repository shows one on screen,
	/// so it is a component and needs no display). Skin is stored only.
	/// </summary>
	public class RadChart : Component
	{
		private static readonly Color[] SeriesColors = { Color.RoyalBlue, Color.OrangeRed, Color.ForestGreen, Color.DarkOrchid, Color.Goldenrod, Color.Teal };

		private readonly List<ChartSeries> series = new List<ChartSeries>();
		private readonly ChartTitle chartTitle = new ChartTitle();
		private readonly ChartPlotArea plotArea = new ChartPlotArea();
		private readonly ChartLegend legend = new ChartLegend();

		public RadChart()
		{
			this.Size = new Size(400, 300);
			this.BackColor = Color.White;
			this.BorderStyle = BorderStyle.FixedSingle;
		}

		public List<ChartSeries> Series
		{
			get { return this.series; }
		}

		public ChartTitle ChartTitle
		{
			get { return this.chartTitle; }
		}

		public ChartPlotArea PlotArea
		{
			get { return this.plotArea; }
		}

		public ChartLegend Legend
		{
			get { return this.legend; }
		}

		public string Skin { get; set; }

		public BorderStyle BorderStyle { get; set; }

		public Size Size { get; set; }

		public Color BackColor { get; set; }

		/// <summary>Nothing to do: the chart is drawn when it is saved.</summary>
		public void Update()
		{
		}

		/// <summary>Writes the chart at its Size; .jpg/.jpeg, .bmp and .gif name those formats, anything else gives PNG.</summary>
		public void Save(string fileName)
		{
			ImageFormat format;
			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
				case ".jpg":
				case ".jpeg":
					format = ImageFormat.Jpeg;
					break;
				case ".bmp":
					format = ImageFormat.Bmp;
					break;
				case ".gif":
					format = ImageFormat.Gif;
					break;
				default:
					format = ImageFormat.Png;
					break;
			}
			using (Bitmap bitmap = new Bitmap(Math.Max(1, this.Size.Width), Math.Max(1, this.Size.Height)))
			{
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					this.Render(graphics, new Rectangle(Point.Empty, bitmap.Size));
				}
				// Through a managed stream, so that the path is read as the other file calls read it
				// (under Mono with MONO_IOMAP, a backslash is a separator there but not in GDI+).
				using (FileStream stream = File.Create(fileName))
				{
					bitmap.Save(stream, format);
				}
			}
		}

		#region Drawing

		/// <summary>The scale of an axis: its ends and its step, in the axis's own units.</summary>
		private struct Scale
		{
			public double Min;
			public double Max;
			public double Step;
		}

		private bool IsTime(ChartAxis axis)
		{
			return axis.Appearance.ValueFormat == ChartValueFormat.ShortTime;
		}

		/// <summary>A time axis works in ticks of the dates the values stand for, so later times lie further right.</summary>
		private double ToAxis(ChartAxis axis, double value)
		{
			return this.IsTime(axis) ? DateTime.FromOADate(value).Ticks : value;
		}

		private string Label(ChartAxis axis, double value)
		{
			if (this.IsTime(axis))
			{
				return new DateTime((long)value).ToString("t", CultureInfo.CurrentCulture);
			}
			return value.ToString("G6", CultureInfo.CurrentCulture);
		}

		/// <summary>The step of a time range: a fraction of a day, or the time of day of a date.</summary>
		private double StepToAxis(ChartAxis axis, double step)
		{
			if (!this.IsTime(axis))
			{
				return step;
			}
			if (step > 0 && step < 1)
			{
				return TimeSpan.FromDays(step).Ticks;
			}
			try
			{
				return DateTime.FromOADate(step).TimeOfDay.Ticks;
			}
			catch (ArgumentException)
			{
				return 0;
			}
		}

		/// <summary>The range given to AddRange when AutoScale is off, otherwise one from the values, with a round step.</summary>
		private Scale MakeScale(ChartAxis axis, List<double> values, bool fromZero)
		{
			Scale scale = new Scale();
			if (!axis.AutoScale && axis.HasRange)
			{
				double a = this.ToAxis(axis, axis.MinValue);
				double b = this.ToAxis(axis, axis.MaxValue);
				scale.Min = Math.Min(a, b);
				scale.Max = Math.Max(a, b);
				scale.Step = this.StepToAxis(axis, axis.Step);
			}
			else
			{
				scale.Min = values.Count > 0 ? values[0] : 0;
				scale.Max = scale.Min;
				foreach (double value in values)
				{
					scale.Min = Math.Min(scale.Min, value);
					scale.Max = Math.Max(scale.Max, value);
				}
				if (fromZero)
				{
					scale.Min = Math.Min(0, scale.Min);
				}
				scale.Step = 0;
			}
			if (scale.Max <= scale.Min)
			{
				scale.Max = scale.Min + (this.IsTime(axis) ? TimeSpan.TicksPerHour : 1);
			}
			double range = scale.Max - scale.Min;
			if (scale.Step <= 0 || range / scale.Step > 50)
			{
				double rough = range / 8;
				double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
				double[] factors = { 1, 2, 5, 10 };
				scale.Step = power * 10;
				foreach (double factor in factors)
				{
					if (power * factor >= rough)
					{
						scale.Step = power * factor;
						break;
					}
				}
				if (axis.AutoScale)
				{
					scale.Min = Math.Floor(scale.Min / scale.Step) * scale.Step;
					scale.Max = Math.Ceiling(scale.Max / scale.Step) * scale.Step;
				}
			}
			return scale;
		}

		private void Render(Graphics graphics, Rectangle bounds)
		{
			graphics.SmoothingMode = SmoothingMode.AntiAlias;
			graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			using (SolidBrush back = new SolidBrush(this.BackColor))
			{
				graphics.FillRectangle(back, bounds);
			}
			ChartAxis xAxis = this.plotArea.XAxis;
			ChartAxis yAxis = this.plotArea.YAxis;
			List<double> xs = new List<double>();
			List<double> ys = new List<double>();
			foreach (ChartSeries one in this.series)
			{
				foreach (ChartSeriesItem item in one.Items)
				{
					xs.Add(this.ToAxis(xAxis, item.XValue));
					ys.Add(this.ToAxis(yAxis, item.YValue));
				}
			}
			Scale xScale = this.MakeScale(xAxis, xs, false);
			Scale yScale = this.MakeScale(yAxis, ys, true);

			using (Font font = new Font(FontFamily.GenericSansSerif, 8.5f))
			using (Font titleFont = new Font(FontFamily.GenericSansSerif, 13f, FontStyle.Bold))
			using (StringFormat centred = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
			{
				int top = bounds.Top + 10;
				if (!string.IsNullOrEmpty(this.chartTitle.TextBlock.Text))
				{
					SizeF size = graphics.MeasureString(this.chartTitle.TextBlock.Text, titleFont);
					graphics.DrawString(this.chartTitle.TextBlock.Text, titleFont, Brushes.Black,
						new RectangleF(bounds.Left, top, bounds.Width, size.Height), centred);
					top += (int)size.Height + 10;
				}
				int left = bounds.Left + 70;
				int bottom = bounds.Bottom - 75;
				int right = bounds.Right - 20;
				Rectangle plot = new Rectangle(left, top, Math.Max(10, right - left), Math.Max(10, bottom - top));
				graphics.DrawRectangle(Pens.Gray, plot);

				this.DrawXAxis(graphics, font, plot, xAxis, xScale);
				this.DrawYAxis(graphics, font, plot, yAxis, yScale);

				// The series, clipped to the plot area.
				GraphicsState state = graphics.Save();
				graphics.SetClip(plot);
				for (int i = 0; i < this.series.Count; i++)
				{
					List<PointF> points = new List<PointF>();
					foreach (ChartSeriesItem item in this.series[i].Items)
					{
						points.Add(new PointF(
							(float)(plot.Left + (this.ToAxis(xAxis, item.XValue) - xScale.Min) / (xScale.Max - xScale.Min) * plot.Width),
							(float)(plot.Bottom - (this.ToAxis(yAxis, item.YValue) - yScale.Min) / (yScale.Max - yScale.Min) * plot.Height)));
					}
					using (Pen pen = new Pen(SeriesColors[i % SeriesColors.Length], 2f))
					{
						if (points.Count > 1)
						{
							graphics.DrawLines(pen, points.ToArray());
						}
						else if (points.Count == 1)
						{
							graphics.DrawEllipse(pen, points[0].X - 2, points[0].Y - 2, 4, 4);
						}
					}
				}
				graphics.Restore(state);

				this.DrawLegend(graphics, font, plot);
			}
			if (this.BorderStyle != BorderStyle.None)
			{
				graphics.DrawRectangle(Pens.DarkGray, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
			}
		}

		private void DrawXAxis(Graphics graphics, Font font, Rectangle plot, ChartAxis axis, Scale scale)
		{
			float angle = axis.Appearance.LabelAppearance.RotationAngle;
			for (int i = 0; scale.Min + i * scale.Step <= scale.Max + scale.Step / 1000; i++)
			{
				double value = scale.Min + i * scale.Step;
				float x = (float)(plot.Left + (value - scale.Min) / (scale.Max - scale.Min) * plot.Width);
				graphics.DrawLine(Pens.Gainsboro, x, plot.Top, x, plot.Bottom);
				graphics.DrawLine(Pens.Black, x, plot.Bottom, x, plot.Bottom + 4);
				string text = this.Label(axis, value);
				SizeF size = graphics.MeasureString(text, font);
				GraphicsState state = graphics.Save();
				graphics.TranslateTransform(x, plot.Bottom + 6);
				graphics.RotateTransform(angle);
				graphics.DrawString(text, font, Brushes.Black, angle == 0 ? -size.Width / 2 : 0, 0);
				graphics.Restore(state);
			}
			if (axis.AxisLabel.Visible && !string.IsNullOrEmpty(axis.AxisLabel.TextBlock.Text))
			{
				SizeF size = graphics.MeasureString(axis.AxisLabel.TextBlock.Text, font);
				graphics.DrawString(axis.AxisLabel.TextBlock.Text, font, Brushes.Black,
					plot.Left + (plot.Width - size.Width) / 2, plot.Bottom + 55);
			}
		}

		private void DrawYAxis(Graphics graphics, Font font, Rectangle plot, ChartAxis axis, Scale scale)
		{
			for (int i = 0; scale.Min + i * scale.Step <= scale.Max + scale.Step / 1000; i++)
			{
				double value = scale.Min + i * scale.Step;
				float y = (float)(plot.Bottom - (value - scale.Min) / (scale.Max - scale.Min) * plot.Height);
				graphics.DrawLine(Pens.Gainsboro, plot.Left, y, plot.Right, y);
				graphics.DrawLine(Pens.Black, plot.Left - 4, y, plot.Left, y);
				string text = this.Label(axis, value);
				SizeF size = graphics.MeasureString(text, font);
				graphics.DrawString(text, font, Brushes.Black, plot.Left - 6 - size.Width, y - size.Height / 2);
			}
			if (axis.AxisLabel.Visible && !string.IsNullOrEmpty(axis.AxisLabel.TextBlock.Text))
			{
				SizeF size = graphics.MeasureString(axis.AxisLabel.TextBlock.Text, font);
				GraphicsState state = graphics.Save();
				graphics.TranslateTransform(plot.Left - 62, plot.Top + (plot.Height + size.Width) / 2);
				graphics.RotateTransform(-90);
				graphics.DrawString(axis.AxisLabel.TextBlock.Text, font, Brushes.Black, 0, 0);
				graphics.Restore(state);
			}
		}

		/// <summary>The series names with their colors, in the top right corner of the plot area.</summary>
		private void DrawLegend(Graphics graphics, Font font, Rectangle plot)
		{
			if (this.series.Count == 0)
			{
				return;
			}
			float width = 0;
			float lineHeight = graphics.MeasureString("Ag", font).Height;
			foreach (ChartSeries one in this.series)
			{
				width = Math.Max(width, graphics.MeasureString(one.Name ?? string.Empty, font).Width);
			}
			// The legend box is always pinned to the plot's top right corner, and
			// Legend.Appearance.Position is never read.
			RectangleF box = new RectangleF(plot.Right - width - 40, plot.Top + 6, width + 34, lineHeight * this.series.Count + 8);
			graphics.FillRectangle(Brushes.White, box);
			graphics.DrawRectangle(Pens.Gray, box.X, box.Y, box.Width, box.Height);
			for (int i = 0; i < this.series.Count; i++)
			{
				float y = box.Top + 4 + i * lineHeight;
				using (Pen pen = new Pen(SeriesColors[i % SeriesColors.Length], 2f))
				{
					graphics.DrawLine(pen, box.Left + 4, y + lineHeight / 2, box.Left + 22, y + lineHeight / 2);
				}
				graphics.DrawString(this.series[i].Name ?? string.Empty, font, Brushes.Black, box.Left + 26, y);
			}
		}

		#endregion
	}
}
