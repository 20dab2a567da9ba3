/*
 * Draws every column of a data table whose name contains "Energy" as a line series against each
 * row's "timestamp" value, then saves the chart as a .jpg file in a charts folder under the user's
 * Personal folder. plotChart builds a fresh chart, adds the series, calls designChart for axes,
 * size and styling, and then writes a file named after the table. The data property must be set
 * before plotChart is called and must contain a "timestamp" column.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.Charting;
using System.IO;

namespace DRANOVIK.DS3.Core.MeasurementPlotter
{
    public class EnergyTodayPlotter
    {
        private RadChart radChart = new RadChart();

        public DataTable data { get; set; }

        public void plotChart()
        {
            // Replaces the chart held in the field, so each call starts without series left over
            // from an earlier run.
            radChart = new RadChart();

            foreach (DataColumn column in data.Columns)
            {
                if (column.ColumnName.Contains("Energy"))
                {
                    ChartSeries series = new ChartSeries(column.ColumnName, ChartSeriesType.Line);

                    foreach (DataRow row in data.Rows)
                    {
                        ChartSeriesItem item = new ChartSeriesItem();
                        // The timestamp is read as seconds and scaled by 10^7 into 100-nanosecond
                        // ticks counted from year 1. For example, 36000 becomes 360,000,000,000
                        // ticks, which is 10:00 on 1 January of year 1, so values under one day
                        // land on the same day as the axis range.
                        long dateTicks = (long)(Convert.ToDouble(row["timestamp"]) * (1 * Math.Pow(10, 7)));
                        DateTime dateTime = new DateTime(dateTicks);
                        // Stored as an OLE Automation date so the point can be compared with the
                        // axis range, which designChart builds the same way.
                        item.XValue = dateTime.ToOADate();
                        item.YValue = Convert.ToDouble(row[column.ColumnName]);
                        series.Items.Add(item);
                    }

                    series.Appearance.LabelAppearance.Visible = false;

                    radChart.Series.Add(series);
                }
            }
            
            designChart();

            // *****************
            // Save Chart as JPEG-File
            // *****************

            String charts_folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "SolarInverter Monitoring\\charts");

            // The subfolder path is created if missing, so the first run does not fail on Save.
            if (!Directory.Exists(charts_folder)) Directory.CreateDirectory(charts_folder);

            // The table name becomes the file name, so plotting two tables with the same name
            // overwrites the earlier image.
            String filename = data.TableName + "_Energy.jpg";
            String path = Path.Combine(charts_folder, filename);
            radChart.Save(path);
        }

        /**
         * radChart designen 
         * 
         */
        private void designChart()
        {
            // The axis runs from 05:00 to 23:00 on the same year-1 day that the plotted points
            // use.
            double startDateRange = new DateTime(1, 1, 1, 5, 0, 0, DateTimeKind.Local).ToOADate();
            double endDateRange = new DateTime(1, 1, 1, 23, 0, 0, DateTimeKind.Local).ToOADate();

            radChart.ChartTitle.TextBlock.Text = "Supplied AC Energy Today";
            radChart.PlotArea.XAxis.Appearance.ValueFormat = Telerik.Charting.Styles.ChartValueFormat.ShortTime;

            //Auto scaling a dates is not supported - so don't use it
            radChart.PlotArea.XAxis.AutoScale = false; 
            radChart.PlotArea.XAxis.Appearance.LabelAppearance.RotationAngle = 45;
            radChart.PlotArea.XAxis.AddRange(startDateRange, endDateRange, new DateTime(1,1,1,1,0,0,DateTimeKind.Local).ToOADate());
            radChart.Size = new Size(800, 600);

            radChart.PlotArea.XAxis.AxisLabel.TextBlock.Text = "time";
            radChart.PlotArea.XAxis.AxisLabel.Visible = true;
            radChart.PlotArea.YAxis.AxisLabel.TextBlock.Text = "ac energy today [Wh]";
            radChart.PlotArea.YAxis.AxisLabel.Visible = true;

            /**
             * Legend design
             * 
             */
            radChart.Legend.Appearance.Position.AlignedPosition = Telerik.Charting.Styles.AlignedPositions.TopRight;


            radChart.Update();


            /**
             * Chart over it's whole visible size in a color-scheme
             * 
             * */

            radChart.Skin = "Vista";

            /**
             * Remove Border around the Chart
             * 
             */

            radChart.BorderStyle = BorderStyle.None;
        }
    }
}
