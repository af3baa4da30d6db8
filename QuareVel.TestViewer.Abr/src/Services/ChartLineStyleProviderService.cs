/*
 * Builds, once per process, a small preview bitmap for every marker style in
 * AbrChartDataProviderService.MarkerMap. An off-screen 320×80 chart draws a thick black horizontal
 * line through three points. The middle point's marker style is swapped for each map entry, and
 * the chart is redrawn into a new bitmap. That bitmap is made transparent and stored under the
 * entry's key. Get returns the same cached map on every call, so all callers share these bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Model;

namespace QuareVel.TestViewer.Abr.Services
{
    public class ChartLineStyleProviderService : IProvideChartLineStyleImageService
    {
        /// <summary>
        /// Lazy runs the builder at most once, even under concurrent first calls, and later calls
        /// return the cached map.
        /// </summary>
        private static readonly Lazy<UiStyleBitmapMap> StyleBitmapMapper = new Lazy<UiStyleBitmapMap>(() =>
        {
            return CreateStyleMapper();
        });

        public UiStyleBitmapMap Get()
        {
            return StyleBitmapMapper.Value;
        }

        private static UiStyleBitmapMap CreateStyleMapper()
        {
            UiStyleBitmapMap styleBitmapMapper = new UiStyleBitmapMap();

            Chart tempChart = new Chart();
            Series temoSeries = new Series
            {
                ChartType = SeriesChartType.Line,
                Color = System.Drawing.Color.Black,
                BorderWidth = 6
            };

            temoSeries.Points.AddXY(0, 0);
            // Only the middle point carries a marker, at size 40, so each image shows the style
            // centred on the line.
            DataPoint middleDataPoint = new DataPoint(2, 0) { MarkerSize = 40 };
            temoSeries.Points.Add(middleDataPoint);
            temoSeries.Points.AddXY(4, 0);

            var chartArea = tempChart.ChartAreas.Add("test");

            chartArea.Visible = true;
            Axis axisY = chartArea.AxisY;
            // A −10..10 range puts the y = 0 line mid-height, and the 0.2 x margin keeps both line
            // ends inside the area; both axes are hidden.
            axisY.Minimum = -10;
            axisY.Maximum = 10;
            axisY.Enabled = AxisEnabled.False;
            Axis axisX = chartArea.AxisX;
            axisX.Minimum = -0.2;
            axisX.Maximum = 4.2;
            axisX.Enabled = AxisEnabled.False;

            tempChart.Series.Add(temoSeries);

            Rectangle rectangle = new Rectangle(0, 0, 320, 80);

            foreach (KeyValuePair<int, MarkerStyle> markerStylePair in AbrChartDataProviderService.MarkerMap.Value)
            {
                int value = markerStylePair.Key;
                MarkerStyle markerStyle = markerStylePair.Value;
                middleDataPoint.MarkerStyle = markerStyle;
                // The chart and data point are reused across iterations, so each style needs its
                // own bitmap to keep earlier images from being overwritten.
                Bitmap bitmap = new Bitmap(320, 80);
                tempChart.Width = 320;
                tempChart.Height = 80;
                tempChart.DrawToBitmap(bitmap, rectangle);
                bitmap.MakeTransparent();
                styleBitmapMapper[value] = bitmap;
            }

            return styleBitmapMapper;
        }
    }
}
