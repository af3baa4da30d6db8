/*
 * Formats one test result into display strings and plots its trace on a Windows Forms chart. Each
 * text method reads a status flag or the parsed settings of a TympTestInformation and fills a
 * resource format string. DrawTympChart reuses one named chart area across calls and rebuilds
 * every series each time. It calls CalculateTraces before reading the trace arrays, and it derives
 * the Y axis from the trace's extremes after clamping them. When the probe tone is 226, the trace
 * is shifted down by Ecv and a type label is placed in the top-left corner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Tymp;
using QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Tymp;

namespace QuareVel.TestViewer.Tymp.WindowsForms
{
    /// <summary>
    /// Helper Class for Tymp test viewer Usercontrol
    /// </summary>
    public static class TympViewerHelper
    {
        /// <summary>
        /// Returns Ecv Text
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static string GetEcvText(TympTestInformation testInformation)
        {
            // Text appears only when the EcvValid status is set; otherwise the result is empty.
            // This method, GetPeakText and GetTympTw have no null check, unlike the probe tone and
            // pressure methods.
            if (!testInformation.IsStatusSet(TympStateType.EcvValid))
            {
                return string.Empty;
            }
            var settings = testInformation.GetSettingsParsed();
            // Probe tones above 226 use the mmho resource; 226 or anything lower uses the other
            // one, and both are filled with the Ecv value.
            var ecvText = settings.ToneFreq > 226
                ? Resources.AppResources.TympTestViewer_EcvText_mmho
                : Resources.AppResources.TympTestViewer_EcvText;
            return string.Format(ecvText, testInformation.Ecv);
        }

        /// <summary>
        /// Returns Peak Text
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static string GetPeakText(TympTestInformation testInformation)
        {
            if (!testInformation.IsStatusSet(TympStateType.PeakValid))
            {
                return string.Empty;
            }
            // The resource is filled with PeakMl as its first argument and PeakDaPa as its second,
            // so their order must match the placeholders.
            return string.Format(Resources.AppResources.TympTestViewer_PeakText, testInformation.PeakMl, testInformation.PeakDaPa);
        }

        /// <summary>
        /// Returns Probetone Text
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static string GetProbetoneText(TympTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return string.Empty;
            }
            // The resource receives only the parsed ToneFreq, so the unit text comes from the
            // resource itself.
            return string.Format(Resources.AppResources.TympTestViewer_ProbetoneText, testInformation.GetSettingsParsed().ToneFreq);
        }

        /// <summary>
        /// Returns Pressure Text
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static string GetPressureText(TympTestInformation testInformation)
        {
            if (testInformation == null)
            {
                return string.Empty;
            }

            // When DaPaPerSec is exactly 32000, the other resource is chosen. Both resources still
            // receive DaPaMin, DaPaMax and DaPaPerSec in that order.
            var pressureText = testInformation.GetSettingsParsed().DaPaPerSec == 32000
                ? Resources.AppResources.TympTestViewer_PressureTextAsFastAsPossible
                : Resources.AppResources.TympTestViewer_PressureText;

            return string.Format(pressureText,
                testInformation.GetSettingsParsed().DaPaMin,
                testInformation.GetSettingsParsed().DaPaMax,
                testInformation.GetSettingsParsed().DaPaPerSec);
        }

        /// <summary>
        /// Returns Tw Text
        /// </summary>
        /// <param name="testInformation"></param>
        /// <returns></returns>
        public static string GetTympTw(TympTestInformation testInformation)
        {
            if (!testInformation.IsStatusSet(TympStateType.TwValid))
            {
                return string.Empty;
            }
            // Unlike the other texts, the unit here is a literal string and is not taken from the
            // resources.
            return string.Format("{0} daPa", testInformation.TympTw);
        }

        /// <summary>
        /// Draws the Chart
        /// </summary>
        /// <param name="chart1"></param>
        /// <param name="testInformation"></param>
        public static void DrawTympChart(Chart chart1, TympTestInformation testInformation)
        {
            // These ±200 defaults set the X range only when there is no result, so an empty chart
            // still has a scale.
            var maxDaPa = 200d;
            var minDaPa = -200d;
            if(testInformation != null)
            {
                maxDaPa = testInformation.GetSettingsParsed().DaPaMax;
                minDaPa = testInformation.GetSettingsParsed().DaPaMin;
                // TraceDaPaList and TraceY are read further down, so the traces must be calculated
                // here before any series is built.
                testInformation.CalculateTraces();
            }
            // The area is found by name and set up only on its first use on this chart; the X range
            // and the Y settings are updated on every call further down.
            var area = chart1.ChartAreas.FindByName("tympChartArea") ?? new ChartArea("tympChartArea");
            // A newly created area is not yet in the collection, so only that case runs the
            // one-time axis setup and adds the area.
            if (!chart1.ChartAreas.Contains(area))
            {
                area.AxisX.Enabled = AxisEnabled.True;
                area.AxisY.IsMarginVisible = true;

                area.AxisX.IsLogarithmic = false;
                area.AxisX.IsLabelAutoFit = true;
                area.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont;
                area.AxisX.MajorGrid.Enabled = false;
                area.AxisX.Maximum = maxDaPa;
                area.AxisX.Minimum = minDaPa;
                area.AxisX.Title = "daPa";
                area.AxisX.TitleAlignment = StringAlignment.Center;
                area.AxisX.MajorTickMark.Enabled = true;
                area.AxisX.MajorTickMark.Interval = 100;
                area.AxisX.MinorTickMark.Enabled = false;
                area.AxisX.LabelStyle.Enabled = true;
                area.AxisX.LabelStyle.Interval = area.AxisX.MajorTickMark.Interval;
                area.AxisY.Enabled = AxisEnabled.True;
                area.AxisY.IsLogarithmic = false;
                area.AxisY.IsMarginVisible = true;
                area.AxisY.MajorGrid.Enabled = false;
                area.AxisY.ScaleView.Zoomable = true;
                area.AxisY.Maximum = 3;
                area.AxisY.Minimum = 0;
                area.AxisY.Title = "ml";
                area.AxisY.TitleAlignment = StringAlignment.Center;
                area.AxisY.MajorTickMark.Enabled = true;
                area.AxisY.MajorTickMark.Interval = 0.5;
                area.AxisY.MajorTickMark.IntervalOffset = 0d;
                area.AxisY.MinorTickMark.Enabled = false;
                area.AxisY.LabelStyle.Enabled = true;
                chart1.ChartAreas.Add(area);
            }
            // With a null result this returns the X range to -200..200, even if an earlier call
            // widened it.
            area.AxisX.Maximum = maxDaPa;
            area.AxisX.Minimum = minDaPa;
            area.AxisY.Title = "ml";
            double maxY = 0;
            double minY = 0;
            // Clearing all series keeps earlier draws from piling up on the reused area.
            chart1.Series.Clear();

            // The dashed guides are drawn only with no result or with a 226 Hz result whose Ecv
            // status is set. By C# precedence this reads "null || (226 && EcvValid)".
            if (testInformation == null || testInformation.GetSettingsParsed().ToneFreq == 226 && testInformation.IsStatusSet(TympStateType.EcvValid))
            {
                var regularSeries = new Series
                {
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 1,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = Color.Gray
                };
                // This vertical guide at 0 daPa runs from the axis minimum up to 10. The Y range
                // is reset later in the method, so the visible part depends on that range.
                regularSeries.Points.Add(new DataPoint(0, area.AxisY.Minimum));
                regularSeries.Points.Add(new DataPoint(0, 10));

                var regularSeriesX = new Series
                {
                    ChartType = SeriesChartType.Line,
                    BorderWidth = 1,
                    BorderDashStyle = ChartDashStyle.Dash,
                    Color = Color.Gray
                };
                // These five points trace a closed box from -100 to +50 daPa and from 0.3 to 2 on
                // Y. The last point repeats the first to close it.
                regularSeriesX.Points.Add(new DataPoint(-100, .3));
                regularSeriesX.Points.Add(new DataPoint(-100, 2));
                regularSeriesX.Points.Add(new DataPoint(+50, 2));
                regularSeriesX.Points.Add(new DataPoint(+50, .3));
                regularSeriesX.Points.Add(new DataPoint(-100, .3));

                chart1.Series.Add(regularSeries);
                chart1.Series.Add(regularSeriesX);
            }

            if (testInformation != null)
            {
                var traceDaPaList = testInformation.TraceDaPaList;
                if (testInformation.GetSettingsParsed().ToneFreq == 226)
                {
                    var regularSeries = new Series
                    {
                        ChartType = SeriesChartType.Line,
                        BorderWidth = 2,
                        Color = testInformation.Ear == DeviceEarCode.RightEar ? Color.Blue : Color.Red
                    };
                    for (var i = 0; i < testInformation.TraceY.Length; i++)
                    {
                        // A short.MaxValue entry marks a gap: an empty point breaks the line
                        // there. TraceDaPaList is indexed by TraceY's length, so it must be at
                        // least that long.
                        var dataPoint = traceDaPaList[i] != short.MaxValue
                            ? new DataPoint(traceDaPaList[i], testInformation.TraceY[i] - testInformation.Ecv.GetValueOrDefault())
                            : new DataPoint { IsEmpty = true };
                        regularSeries.Points.Add(dataPoint);
                    }

                    var regularSeriesX = new Series
                    {
                        ChartType = SeriesChartType.Line,
                        BorderWidth = 4,
                        Color = testInformation.Ear == DeviceEarCode.RightEar ? Color.Blue : Color.Red,
                    };
                    // This thick bar stands at DaPaMin and rises from 0 to Ecv, showing the
                    // subtracted volume beside the compensated trace.
                    regularSeriesX.Points.Add(new DataPoint(testInformation.GetSettingsParsed().DaPaMin, 0));
                    regularSeriesX.Points.Add(new DataPoint(testInformation.GetSettingsParsed().DaPaMin,
                        testInformation.Ecv.GetValueOrDefault()));
                    // The extremes are taken from the trace minus Ecv to match the plotted points.
                    // A missing Ecv makes the difference null, and GetValueOrDefault then gives 0.
                    maxY = (testInformation.TraceY.Max() - testInformation.Ecv).GetValueOrDefault();
                    minY = (testInformation.TraceY.Min() - testInformation.Ecv).GetValueOrDefault();

                    chart1.Series.Add(regularSeriesX);
                    chart1.Series.Add(regularSeries);
                }
                else
                {
                    var regularSeries = new Series
                    {
                        ChartType = SeriesChartType.Line,
                        BorderWidth = 2,
                        Color = testInformation.Ear == DeviceEarCode.RightEar ? Color.Blue : Color.Red
                    };

                    for (var i = 0; i < testInformation.TraceY.Length; i++)
                    {
                        var dataPoint = (traceDaPaList[i] != short.MaxValue)
                            ? new DataPoint(traceDaPaList[i], testInformation.TraceY[i])
                            : new DataPoint { IsEmpty = true };
                        regularSeries.Points.Add(dataPoint);
                    }
                    maxY = testInformation.TraceY.Max();
                    minY = testInformation.TraceY.Min();
                    
                    // This second clear leaves the raw trace as the only series on this path.
                    chart1.Series.Clear();
                    chart1.Series.Add(regularSeries);

                    // Probe tones other than 226 Hz plot the raw trace, and the axis is
                    // relabelled; later calls reset the title before drawing.
                    area.AxisY.Title = "mmho";
                }
            }

            // A NaN minimum would carry into the axis arithmetic below, so it is replaced with 0.
            if (double.IsNaN(minY))
            {
                minY = 0;
            }
            
            maxY = Math.Min(50, maxY); // Maximum 50ml because Magnetic/50ml
            maxY = Math.Max(1, maxY); // Minimum 1ml for small ear canal simulator
            minY = Math.Min(0, minY); // There is no negative values in tymp - Minimum 0ml

            // The maximum is rounded up to the next multiple of 0.5, one full step above when it
            // is already a multiple. For example, 2.3 has remainder 0.3, so it becomes 2.5; 2.0
            // also becomes 2.5.
            area.AxisY.Maximum = maxY + 0.5 - (maxY % 0.5);
            // After the clamp, minY is 0 or negative, so scaling by 1.05 moves it slightly further
            // down. For example, -0.2 becomes -0.21.
            area.AxisY.Minimum = minY * 1.05; // Add a little bit
            // The interval is a fifth of the maximum and is then raised to the next multiple of
            // 0.5. For a maximum of 2.5, that is 0.5 at first and then 1.0, because the remainder
            // of 0 still adds a full 0.5.
            area.AxisY.MajorTickMark.Interval = area.AxisY.Maximum / 5;
            area.AxisY.MajorTickMark.Interval += 0.5 - ((double)area.AxisY.MajorTickMark.Interval % 0.5);
            // The offset is the negated minimum, so the tick and label marks line up with 0 and
            // not with the lowered axis minimum. The label offset and interval copy these tick
            // values.
            area.AxisY.MajorTickMark.IntervalOffset = -area.AxisY.Minimum;
            area.AxisY.LabelStyle.IntervalOffset = area.AxisY.MajorTickMark.IntervalOffset;
            area.AxisY.LabelStyle.Interval = area.AxisY.MajorTickMark.Interval;

            if (testInformation != null && testInformation.GetSettingsParsed().ToneFreq == 226)
            {
                var textSeries = new Series
                {
                    ChartArea = area.Name,
                    ChartType = SeriesChartType.Point
                };
                // The label point sits one twentieth of the X range in from the left edge, at the
                // top of the Y axis. For example, -200..200 gives X = -180. The transparent marker
                // leaves only the GetTympType text visible.
                var dataPoint = new DataPoint(minDaPa + (maxDaPa - minDaPa) / 20d, area.AxisY.Maximum)
                {
                    Label = testInformation.GetTympType(),
                    Font = new Font("Arial", 12),
                    MarkerColor = Color.Transparent,
                };
                textSeries.Points.Add(dataPoint);
                chart1.Series.Add(textSeries);
            }
        }
    }
}
