/*
 * Draws one ear's DPOAE estimated thresholds on a Windows Forms chart. UpdateDpoaeThresholdChart
 * resets the chart, then sets up a log2 frequency axis and a reversed dB HL axis. If the test has
 * no usable data, it switches to a plain 0–10 grid with a "no data" callout instead. Otherwise it
 * builds one line series and gives each point a marker image chosen by AddMarker. Those markers
 * are looked up by name in the chart's image collection, so AddImagesToChart must have loaded the
 * same names into that chart before it renders.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.DpoaeThreshold;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;

namespace QuareVel.TestViewer.DpoaeThreshold.WindowsForms
{
    public static class DpoaeThresholdChartHelper
    {
        /// <summary>
        /// These strings serve as resource keys in AddImagesToChart and as MarkerImage names in
        /// AddMarker, so both uses must stay identical.
        /// </summary>
        private const string LeftEarAirThreshold = "Left_Ear_Air_Threshold";
        private const string RightEarAirThreshold = "Right_Ear_Air_Threshold";
        private const string LeftEarAirMask = "Left_Ear_Air_Mask";
        private const string DpThresholdSquareRed = "Threshold_square_red";
        private const string ThresholdVBlue = "Threshold_v_blue";
        private const string ThresholdVRed = "Threshold_v_red";
        private const string DpThresholdXGrey = "DPThreshold_x_grey";
        private const string DpThresholdCircleGrey = "DPThreshold_circle_grey";
        private const string DpThresholdSquareGrey = "DPThreshold_square_grey";
        private const string DpThresholdVGrey = "Threshold_v_grey";
        private const string NoDataAnnotationName = "DpoaeThreshold_NoData";

        public static void UpdateDpoaeThresholdChart(DpoaeThresholdTestInformation testDetail, Chart chart, bool isPrintedReport = true)
        {
            // Series and the no-data callout are removed first, so that calling this method again
            // redraws the chart instead of adding to it.
            chart.Series.Clear();

            Annotation noDataAnnotation = chart.Annotations.FindByName(NoDataAnnotationName);
            if (noDataAnnotation != null)
            {
                chart.Annotations.Remove(noDataAnnotation);
            }

            // Without this named chart area the method returns after clearing, leaving an empty
            // chart.
            ChartArea chartArea = chart.ChartAreas.FindByName("dpoaeThresholdChartArea");
            if (chartArea == null)
            {
                return;
            }

            Axis ax = chartArea.AxisX;
            Axis ax2 = chartArea.AxisX2;
            Axis ay = chartArea.AxisY;

            // With log base 2 and a grid interval of 1, major lines fall on each octave from 0.5
            // to 12 kHz, such as 1, 2, 4 and 8.
            ax.IsLogarithmic = true;
            ax.LogarithmBase = 2;
            ax.MajorGrid.Interval = 1;
            ax.MajorGrid.Enabled = true;
            ax.Minimum = 0.500;
            ax.Maximum = 12;
            ax.LabelStyle.Format = "G";
            ax.Title = CybeVoResources.Common_Abrevation_KiloHertz;
            ax.TitleAlignment = StringAlignment.Far;

            ax2.Enabled = AxisEnabled.True;
            ax2.IsLogarithmic = true;
            ax2.LogarithmBase = 2;
            // log2(3) ≈ 1.585 shifts the secondary grid by that many octaves, so its lines fall at
            // three-times-power-of-two frequencies such as 1.5, 3 and 6 kHz, between the primary
            // octave lines.
            double offsetLogarithmicScale = Math.Log10(3) / Math.Log10(2);
            ax2.MajorGrid.IntervalOffset = offsetLogarithmicScale;
            ax2.MajorGrid.Interval = 1;
            ax2.MajorGrid.Enabled = true;
            ax2.LabelStyle.Enabled = false;
            ax2.Minimum = 0.500;
            ax2.Maximum = 12;
            ax2.LabelStyle.Format = "G";

            ax.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
            // Setting both the maximum and minimum auto-fit font size to 8 keeps labels at 8 pt
            // while auto-fit still handles their layout.
            ax.LabelAutoFitMaxFontSize = 8;
            ax.LabelAutoFitMinFontSize = 8;
            ax.IsLabelAutoFit = true;

            // The Y axis is reversed, so -10 dB is at the top and 80 dB is at the bottom.
            ay.IsReversed = true;
            ay.Minimum = -10;
            ay.Maximum = 80;
            ay.Title = CybeVoResources.Common_dbhl;
            ay.Interval = 10;
            ay.LabelAutoFitStyle = LabelAutoFitStyles.IncreaseFont | LabelAutoFitStyles.DecreaseFont;
            ay.LabelAutoFitMaxFontSize = 8;
            ay.LabelAutoFitMinFontSize = 8;
            ay.IsLabelAutoFit = true;

            // Strip lines are cleared because they are added again on every call.
            ay.StripLines.Clear();

            // On screen only, three background bands are shaded: green from -10 to 20 dB, peach
            // from 20 to 40 dB, and grey from 40 dB onward.
            if (!isPrintedReport)
            {
                ay.StripLines.Add(new StripLine { StripWidth = 30, IntervalOffset = -10, BackColor = Color.PaleGreen });
                ay.StripLines.Add(new StripLine { StripWidth = 20, IntervalOffset = 20, BackColor = Color.PeachPuff });
                ay.StripLines.Add(new StripLine { StripWidth = 70, IntervalOffset = 40, BackColor = Color.Gainsboro });
            }

            // This 1-unit band centred on 0 (from -0.5 to 0.5) draws the 0 dB reference line in
            // both screen and print mode.
            ay.StripLines.Add(new StripLine { StripWidth = 1, IntervalOffset = -0.5, BackColor = Color.Black });

            int[] arrF2Values = null;
            int[] arrThresholdValues = null;
            int[] arrMarkerValues = null;

            if (testDetail != null)
            {
                arrF2Values = testDetail.F2ArrayList;
                arrThresholdValues = testDetail.EstimatedThresholdValueList;
                arrMarkerValues = testDetail.EstimatedThresholdTypeCodeList;
            }

            // If any of the three arrays is null or empty, no series is drawn.
            if (testDetail == null || arrF2Values == null || arrF2Values.Length == 0 || arrThresholdValues == null || arrThresholdValues.Length == 0
                || arrMarkerValues == null || arrMarkerValues.Length == 0)
            {
                // The axes become linear 0–10, so the callout's X, Y, Width and Height are read as
                // axis units (IsSizeAlwaysRelative is false) and place it within that grid.
                ax.IsLogarithmic = false;
                ax.Minimum = 0;
                ax.Maximum = 10;
                ay.Minimum = 0;
                ay.Maximum = 10;

                chart.Annotations.Add(new CalloutAnnotation
                {
                    Name = NoDataAnnotationName,
                    AxisX = ax,
                    AxisY = ay,
                    IsSizeAlwaysRelative = false,
                    CalloutStyle = CalloutStyle.Rectangle,
                    BackColor = Color.WhiteSmoke,
                    Y = 3,
                    X = 4,
                    Height = 4,
                    Width = 3,
                    Text = AppResources.Common_NoDataToDisplay,
                    Alignment = ContentAlignment.MiddleCenter
                });

                return;
            }

            // Left ear is blue; any other ear value, including null, is red.
            Series threshold = new Series
            {
                Color = testDetail.Ear == DeviceEarCode.LeftEar ? Color.Blue : Color.Red
            };

            DataPointCollection points = threshold.Points;

            // The loop runs over F2 entries, so the threshold and type-code arrays must be at
            // least as long, or indexing throws.
            for (int i = 0; i < arrF2Values.Length; i++)
            {
                int thresholdType = arrMarkerValues[i];
                // A type code of 0 adds no point, so the line joins the neighbouring plotted
                // frequencies.
                if (thresholdType == 0)
                {
                    continue;
                }

                int thresholdValue = arrThresholdValues[i];
                // F2 is given in Hz and plotted in kHz, e.g. 2000 becomes 2.0.
                int pointIndex = points.AddXY(arrF2Values[i] / 1000.0, thresholdValue);
                DataPoint dataPoint = points[pointIndex];

                // Values below -10 lie past the top of the axis; these points get BorderDashStyle
                // NotSet, the same style as the placeholder point below.
                if (thresholdValue < -10)
                {
                    dataPoint.BorderDashStyle = ChartDashStyle.NotSet;
                }

                AddMarker(thresholdType, dataPoint, testDetail.Ear);
            }

            // When every type code was 0, a single placeholder point at 1.5 kHz, -10 dB is added,
            // so the series still has a point.
            if (threshold.Points.Count == 0)
            {
                threshold.Points.AddXY(1.5, -10);
                threshold.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            chart.Series.Add(threshold);

            // Series[0] is the threshold series, because the collection was cleared at the start.
            chart.Series[0].ChartType = SeriesChartType.Line;
            chart.Series[0].BorderWidth = 2;
        }

        /// <summary>
        /// The integer code is cast to DpoaeThresholdResult. Skipped-level results mostly use grey
        /// markers, and only NotExtrapolatedWithSkippedLevels still tells the ears apart. The other
        /// results choose by ear, with a null ear treated like the right ear. Codes not listed
        /// leave markerName null.
        /// </summary>
        private static void AddMarker(int result, DataPoint point, DeviceEarCode? ear)
        {
            string markerName = null;

            DpoaeThresholdResult finalResult = (DpoaeThresholdResult)result;

            switch (finalResult)
            {
                case DpoaeThresholdResult.ExtrapolatedWithSkippedLevels:
                    markerName = DpThresholdVGrey;
                    break;
                case DpoaeThresholdResult.NotHeardGrey:
                    markerName = DpThresholdSquareGrey;
                    break;
                case DpoaeThresholdResult.NotExtrapolatedWithSkippedLevels:
                    markerName = ear == DeviceEarCode.LeftEar ? DpThresholdXGrey : DpThresholdCircleGrey;
                    break;
                default:
                    switch (finalResult)
                    {
                        case DpoaeThresholdResult.ExtrapolatedResult:
                            markerName = ear == DeviceEarCode.LeftEar ? ThresholdVBlue : ThresholdVRed;
                            break;
                        case DpoaeThresholdResult.NotHeard:
                            markerName = ear == DeviceEarCode.LeftEar ? LeftEarAirMask : DpThresholdSquareRed;
                            break;
                        case DpoaeThresholdResult.NotExtrapolatedResult:
                            markerName = ear == DeviceEarCode.LeftEar ? LeftEarAirThreshold : RightEarAirThreshold;
                            break;
                    }
                    break;
            }

            // An unmatched code leaves the point's MarkerImage unchanged.
            if (markerName != null)
            {
                point.MarkerImage = markerName;
            }
        }

        public static void AddImagesToChart(Chart chart)
        {
            // Images are read from AppResources under the same names used as marker names, so an
            // image missing from the resources gives a NamedImage whose Image is null.
            ResourceManager imageResourceManager = new ResourceManager(typeof(AppResources));

            NamedImagesCollection images = chart.Images;

            // This list must hold every name AddMarker can assign, or a point would reference an
            // image the chart lacks.
            string[] imageNames =
            {
                LeftEarAirMask,
                LeftEarAirThreshold,
                RightEarAirThreshold,
                DpThresholdSquareGrey,
                DpThresholdSquareRed,
                ThresholdVBlue,
                DpThresholdVGrey,
                ThresholdVRed,
                DpThresholdXGrey,
                DpThresholdCircleGrey
            };

            foreach (string name in imageNames)
            {
                NamedImage namedImage = new NamedImage
                {
                    Image = imageResourceManager.GetObject(name) as Image,
                    Name = name
                };

                images.Add(namedImage);
            }
        }
    }
}
