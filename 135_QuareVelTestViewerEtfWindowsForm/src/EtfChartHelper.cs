using System;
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
    internal static class EtfChartHelper
    {
        public const string ChartAreaName = "etfChartArea";

        public static string GetEcvText(EtfTestInformation testInformation) => testInformation.ECV.FormatUnit("ml", string.Empty);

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

            chart.Series.Clear();
            testInformation?.CalculateTraces();
            if (testInformation?.TraceY == null || testInformation.TracedaPaList == null)
            {
                return;
            }

            var trace = new Series
            {
                ChartArea = ChartAreaName,
                ChartType = SeriesChartType.Line,
                BorderWidth = 2,
                Color = testInformation.Ear == DeviceEarCode.RightEar ? Color.Red : Color.Blue
            };

            // A pressure of short.MaxValue marks a sample without pressure: the line breaks there.
            int count = Math.Min(testInformation.TraceY.Length, testInformation.TracedaPaList.Length);
            for (int i = 0; i < count; i++)
            {
                trace.Points.Add(testInformation.TracedaPaList[i] != short.MaxValue
                    ? new DataPoint(testInformation.TracedaPaList[i], testInformation.TraceY[i])
                    : new DataPoint { IsEmpty = true });
            }

            chart.Series.Add(trace);
            var pressures = testInformation.TracedaPaList.Take(count).Where(p => p != short.MaxValue).ToList();
            if (pressures.Any())
            {
                area.AxisX.Minimum = pressures.Min();
                area.AxisX.Maximum = pressures.Max();
            }
        }
    }
}
