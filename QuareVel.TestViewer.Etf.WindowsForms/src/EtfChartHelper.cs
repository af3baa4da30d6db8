/*
 * Turns an ETF test into chart data and draws it. GetTrace pairs each traced pressure with its
 * admittance and turns unmeasured pressures into gaps. DrawEtfChart puts that trace into a named
 * chart area as one line series, creating the area on first use. EtfTestViewer and EtfReport both
 * call these helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.AudiologyTestManagement.Extensions.Etf;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;

namespace QuareVel.TestViewer.Etf.WindowsForms
{
    /// <summary>
    /// Draws the admittance trace of an ETF test over the pressure, as the tympanogram is drawn,
    /// and gives its ear canal volume.
    /// </summary>
    public static class EtfChartHelper
    {
        /// <summary>
        /// DrawEtfChart looks the area up by this name, so later calls on the same chart reuse the
        /// area and its axis titles.
        /// </summary>
        public const string ChartAreaName = "etfChartArea";

        /// <summary>
        /// Reads ECV directly, so a null test throws here.
        /// </summary>
        public static string GetEcvText(EtfTestInformation testInformation) => testInformation.ECV.FormatUnit("ml", string.Empty);

        /// <summary>
        /// One point per sample: the pressure and the admittance there, or null where no pressure
        /// was measured (a pressure of short.MaxValue), so the drawn line breaks there.
        /// </summary>
        public static IReadOnlyList<(double Pressure, double Admittance)?> GetTrace(EtfTestInformation testInformation)
        {
            // The traces are calculated before being read. A null test skips the call and gets the
            // empty result below.
            testInformation?.CalculateTraces();
            if (testInformation?.TraceY == null || testInformation.TracedaPaList == null)
            {
                return new (double, double)?[0];
            }

            // Zip stops at the shorter list. Pressures -200, short.MaxValue and 0 with admittances
            // 0.3, 0.5 and 0.7 give (-200, 0.3), null, (0, 0.7).
            return testInformation.TracedaPaList.Zip(testInformation.TraceY, (pressure, admittance) =>
                pressure == short.MaxValue ? ((double, double)?)null : (pressure, admittance)).ToList();
        }

        public static void DrawEtfChart(Chart chart, EtfTestInformation testInformation)
        {
            if (chart == null)
            {
                throw new ArgumentNullException(nameof(chart));
            }

            var area = chart.ChartAreas.FindByName(ChartAreaName);
            if (area == null)
            {
                area = new ChartArea(ChartAreaName);
                area.AxisX.Title = "daPa";
                area.AxisY.Title = "ml";
                chart.ChartAreas.Add(area);
            }

            // Clearing first makes each call replace the old trace, and it empties the chart when
            // the early return is taken.
            chart.Series.Clear();
            var trace = GetTrace(testInformation);
            if (!trace.Any())
            {
                return;
            }

            // The test is non-null here, because a null test gives an empty trace.
            var series = new Series
            {
                ChartArea = ChartAreaName,
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = testInformation.Ear == DeviceEarCode.RightEar ? Color.Red : Color.Blue
            };

            foreach (var point in trace)
            {
                // A gap becomes an empty data point, so the line breaks there.
                series.Points.Add(point is { } sample ? new DataPoint(sample.Pressure, sample.Admittance) : new DataPoint { IsEmpty = true });
            }

            chart.Series.Add(series);
            // The X axis spans only measured pressures; in the example it runs from -200 to 0. If
            // every point is a gap, the old limits stay.
            var pressures = trace.Where(point => point != null).Select(point => point.Value.Pressure).ToList();
            if (pressures.Any())
            {
                area.AxisX.Minimum = pressures.Min();
                area.AxisX.Maximum = pressures.Max();
            }
        }
    }
}
