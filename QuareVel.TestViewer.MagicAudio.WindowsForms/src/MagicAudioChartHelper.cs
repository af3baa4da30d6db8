/*
 * Draws one MagicAudio audiogram into a Windows Forms Chart. UpdateMagicAudioChart resets the
 * chart area named "magicAudioChartArea". If there is no frequency list, it shows a "no data"
 * callout on a plain 0–10 grid. Otherwise it sets up a logarithmic frequency axis and a reversed
 * dB HL axis, adds a zero reference line from CreateLine, and adds one line series of thresholds
 * coloured by ear. AddLogarithmicLabel supplies the kHz tick labels. AddMarker turns each point's
 * symbol code into a marker image through ResultToImageNameMap, so the chart's Images collection
 * must already hold images under those names, such as the NamedImage objects that
 * GetNamedImageFromResource builds.
 */
using QuareVel.AudiologyTestManagement.Extensions.Magic.Audio;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms.DataVisualization.Charting;


namespace QuareVel.TestViewer.MagicAudio.WindowsForms
{
    internal static class MagicAudioChartHelper
    {
        /// <summary>
        /// testDetail is first dereferenced only after the area lookup. A null testDetail therefore
        /// throws only when the chart has the named area.
        /// </summary>
        public static void UpdateMagicAudioChart(MagicAudioTestInformation testDetail, Chart magicAudioChart, bool colorChartArea=false)
        {
            if (magicAudioChart == null)
            {
                throw new ArgumentNullException(nameof(magicAudioChart));
            }
            
            // Series are cleared on every call, and the custom labels, strip lines and annotations
            // are cleared once the area is found, so repeated calls on one chart do not add them again.
            magicAudioChart.Series?.Clear();

            // Without this area the method returns right after clearing the series. Old
            // annotations, custom labels and strip lines then stay on the chart.
            var area = magicAudioChart.ChartAreas.FindByName("magicAudioChartArea");
            if (area == null)
            {
                return;
            }

            magicAudioChart.Annotations.Clear();
            area.AxisX.CustomLabels.Clear();
            area.AxisY.StripLines.Clear();

            // The no-data branch uses a linear 0–10 range on both axes. Because
            // IsSizeAlwaysRelative is false, the callout's X, Y, Width and Height are axis values,
            // not percentages.
            if (testDetail.FrequencyTestList == null)
            {
                area.AxisX.IsLogarithmic = false;
                area.AxisX.Minimum = 0;
                area.AxisX.Maximum = 10;
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 10;

                magicAudioChart.Annotations.Add(
                    new CalloutAnnotation
                    {
                        Alignment = ContentAlignment.MiddleCenter,
                        AxisX = area.AxisX,
                        AxisY = area.AxisY,
                        IsSizeAlwaysRelative = false,
                        BackColor = Color.WhiteSmoke,
                        CalloutStyle = CalloutStyle.Rectangle,
                        Height = 4,
                        Width = 3,
                        X = 4,
                        Y = 3,
                        Text = AppResources.Common_NoDataToDisplay
                    });

                return;
            }

            Series ear = new Series();
            // Left ear is drawn blue, right ear red, and any other ear code black.
            switch (testDetail.Ear)
            {
                case DeviceEarCode.LeftEar:
                    ear.Color = Color.Blue;
                    break;
                case DeviceEarCode.RightEar:
                    ear.Color = Color.Red;
                    break;
                default:
                    ear.Color = Color.Black;
                    break;
            }            

            //axis setting
            area.AxisX.IsLogarithmic = true;
            // With a base-10 logarithmic axis, custom label positions are given as log10 of the
            // frequency, which is why AddLogarithmicLabel converts its value.
            area.AxisX.LogarithmBase = 10;

            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(250));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(500));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(1000));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(2000));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(3000));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(4000));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(6000));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(8000));
            area.AxisX.CustomLabels.Add(AddLogarithmicLabel(10000));

            // The axis starts at 125 Hz, below the first label at 250, so the lowest labelled tick
            // is not at the edge.
            area.AxisX.Minimum = 125;
            area.AxisX.Maximum = 10000;
            // The title reads kHz because each label's text is the frequency divided by 1000.
            area.AxisX.Title = "kHz";
            area.AxisX.TitleAlignment = StringAlignment.Far;
            // A reversed Y axis puts -10 dB at the top and 100 dB at the bottom, so higher
            // thresholds plot lower.
            area.AxisY.IsReversed = true;
            area.AxisY.Minimum = -10;
            area.AxisY.Maximum = 100;
            area.AxisY.Title = "dB/HL";
            area.AxisY.Interval = 10;
            if (colorChartArea)
            {
                // No Interval is set, so each strip is a single band from IntervalOffset to
                // IntervalOffset + StripWidth. The three bands are -10 to 20, 20 to 40, and 40 to
                // 110, and the last one runs past the axis maximum of 100.
                area.AxisY.StripLines.Add(new StripLine { StripWidth = 30, IntervalOffset = -10, BackColor = Color.PaleGreen });
                area.AxisY.StripLines.Add(new StripLine { StripWidth = 20, IntervalOffset = (20), BackColor = Color.PeachPuff });
                area.AxisY.StripLines.Add(new StripLine { StripWidth = 70, IntervalOffset = 40, BackColor = Color.Gainsboro });
            }

            // Horizontal solid black line at 0 dB across the full axis range, 125 to 10000 Hz.
            magicAudioChart.Series?.Add(CreateLine(area.AxisX.Minimum, 0, area.AxisX.Maximum, 0, Color.Black));

            // frequencyList, thresholdList and symbolList are read at the same index i. The
            // threshold and symbol lists must be at least as long as the frequency list. If symbol
            // codes 10 or 22 are present, the dash rule below applies.
            var frequencyList = testDetail.AudiogramFrequencyList;
            var thresholdList = testDetail.AudiogramThresholdList2;
            var symbolList = MagicAudioTestInformationExtensions.GetAudiogramSymbolList(testDetail);
            var hasDashedLines = symbolList.Contains(10) || symbolList.Contains(22);

            //judge frequency which is not exist in audiogramFrequency list
            var sortedFrequencies = testDetail.FrequenciesList.Distinct().OrderBy(f => f).ToList();
            // previousFrequency starts at 0, so the first plotted point always takes the NotSet
            // branch below.
            var previousFrequency = 0;
            var points = ear.Points;
            // Frequencies are de-duplicated and sorted ascending, so points are added left to
            // right.
            foreach (var frequency in sortedFrequencies)
            {
                // A zero frequency is skipped; it also could not be placed on the logarithmic
                // axis.
                if (frequency == 0) continue;

                // If the frequency is not in the audiogram list, it is skipped and does not update
                // the previous frequency.
                var i = -1;
                // Linear search for the first matching index. Later duplicates in frequencyList
                // are never used.
                for (var index = 0; index < frequencyList.Length; index++)
                {
                    if (frequencyList[index] != frequency) continue;

                    i = index;
                    break;
                }

                if (i < 0) continue;

                var pointIndex = points.AddXY(frequency, thresholdList[i]);
                var point = points[pointIndex];

                // Example: after 2000 Hz, a point at 3000 Hz (3000 ≤ 4000) is dashed if
                // dashed-line symbols exist. After 1000 Hz, a point at 4000 Hz (4000 > 2000) is
                // set to NotSet. When the frequency is close but there are no dashed-line symbols,
                // the point's style is left untouched.
                if (frequency <= previousFrequency*2)
                {
                    if (hasDashedLines)
                    {
                        point.BorderDashStyle = ChartDashStyle.Dash;
                    }
                }
                else
                {
                    point.BorderDashStyle = ChartDashStyle.NotSet;
                }

                //symbol
                AddMarker(symbolList[i], point, magicAudioChart);
                // Only plotted frequencies update previousFrequency, so the doubling check is made
                // against the last drawn point.
                previousFrequency = frequency;
            }

            //no data point exist
            if (points.Count == 0)
            {
                // A placeholder point at 1000 Hz and -10 dB keeps the series from being empty. It
                // gets no marker.
                points.AddXY(1000, -10);
                points[0].BorderDashStyle = ChartDashStyle.NotSet;
            }

            ear.ChartType = SeriesChartType.Line;
            ear.BorderWidth = 2;
            magicAudioChart.Series?.Add(ear);
        }

        /// <summary>
        /// The label spans half to double the value in log10 units, and the text is in kHz. For
        /// example, 1000 gives a span of 2.699 to 3.301 and the text "1", while 250 gives "0.25".
        /// The decimal separator follows the current culture because ToString uses it. Neighbouring
        /// spans overlap; for example, 2000 covers 1000–4000 and 3000 covers 1500–6000.
        /// </summary>
        public static CustomLabel AddLogarithmicLabel(double value)
        {
            return new CustomLabel(Math.Log10(value / 2), Math.Log10(value * 2), (value / 1000).ToString(), 0, LabelMarkStyle.LineSideMark, GridTickTypes.All);
        }

        /// <summary>
        /// A new ResourceManager is created on each call. Image is null when the resource is
        /// missing or is not an Image, but Name is still set.
        /// </summary>
        public static NamedImage GetNamedImageFromResource(string name)
        {
            var resourceManager = new ResourceManager(typeof(AppResources));
            return new NamedImage
            {
                Image = resourceManager.GetObject(name) as Image,
                Name = name
            };
        }

        /// <summary>
        /// result is cast to AudiogramThresholdResult. Codes missing from the map leave the point
        /// with no marker image. The lookup goes through chart.Images, so the named image has to be
        /// registered there first.
        /// </summary>
        public static void AddMarker(int result, DataPoint point, Chart chart)
        {
            if (ResultToImageNameMap.TryGetValue((AudiogramThresholdResult)result, out var imageName))
            {
                point.MarkerImage = chart.Images[imageName].Name;
            }
        }

        /// <summary>
        /// Builds a two-point solid line series with width 1; the caller adds it to a chart.
        /// </summary>
        public static Series CreateLine(double startX, double startY, double endX, double endY, Color color)
        {
            return new Series
            {
                ChartType = SeriesChartType.Line,
                Color = color,
                BorderWidth = 1,
                BorderDashStyle = ChartDashStyle.Solid,
                Points =
                    {
                        new DataPoint(startX,startY),
                        new DataPoint(endX,endY)
                    }
            };
        }

        /// <summary>
        /// Map from threshold result to image name. The names must match entries in the chart's
        /// Images collection exactly, spelling included, because AddMarker looks them up by these
        /// strings.
        /// </summary>
        private static readonly Dictionary<AudiogramThresholdResult, string> ResultToImageNameMap = new Dictionary<AudiogramThresholdResult, string>
        {
            {AudiogramThresholdResult.AirConductLeft, "Left_Ear_Air_Threshold"},
            {AudiogramThresholdResult.AirConductLeftMask, "Left_Ear_Air_Mask"},
            {AudiogramThresholdResult.AirConductLeftMaskNotHeard, "Left_Ear_Air_Mask_Not_Heard"},
            {AudiogramThresholdResult.AirConductLeftNotHeard, "Left_Ear_Air_Not_Heared"},
    
            {AudiogramThresholdResult.AirConductRight , "Right_Ear_Air_Threshold"},
            {AudiogramThresholdResult.AirConductRightMask, "Right_Ear_Air_Mask"},
            {AudiogramThresholdResult.AirConductRightMaskNotHeared, "Right_Ear_Air_Mask_Not_Heard"},
            {AudiogramThresholdResult.AirConductRightNotHeard, "Right_Ear_Air_Not_Heared"},
    
            {AudiogramThresholdResult.BoneConductForehead, "Bone_Forehead" },
            {AudiogramThresholdResult.BoneConductForeheadNotHeard, "Bone_Forehead_Not_Heard" },
            {AudiogramThresholdResult.BoneConductLeftForeheadMask, "Left_Ear_Bone_Forehead_Mask" },
            {AudiogramThresholdResult.BoneConductLeftForeheadMaskNotHeard, "Left_Ear_Bone_Forehead_Mask_Not_Heard" },
            {AudiogramThresholdResult.BoneConductLeftMastoid, "Left_Ear_Bone_Threshold" },
            {AudiogramThresholdResult.BoneConductLeftMastoidMask, "Left_Ear_Bone_Mastoid_Mask" },
            {AudiogramThresholdResult.BoneConductLeftMastoidMaskNotHeard, "Left_Ear_Bone_Mastoid_Mask_Not_Heard" },
            {AudiogramThresholdResult.BoneConductLeftMastoidNotHeard, "Left_Ear_Bone_Not_Heared" },
            {AudiogramThresholdResult.BoneConductRightForeheadMask, "Right_Ear_Bone_Forehead_Mask" },
            {AudiogramThresholdResult.BoneConductRightForeheadMaskNotHeard, "Right_Ear_Bone_Forehead_Mask_Not_Heard" },
            {AudiogramThresholdResult.BoneConductRightMastoid, "Right_Ear_Bone_Threshold" },
            {AudiogramThresholdResult.BoneConductRightMastoidMask, "Right_Ear_Bone_Mastoid_Mask" },
            {AudiogramThresholdResult.BoneConductRightMastoidMaskNotHeard, "Right_Ear_Bone_Mastoid_Mask_Not_Heard" },
            {AudiogramThresholdResult.BoneConductRightMastoidNotHeard, "Right_Ear_Bone_Not_Heared" },
            {AudiogramThresholdResult.NotHeard, "Not_Heard" },
            {AudiogramThresholdResult.NotHeardRight, "Right_Ear_Not_Heard"},
            {AudiogramThresholdResult.NotHearedLeft, "Left_Ear_Not_Heard"},
            {AudiogramThresholdResult.ArrowUpRed, "pfeil_hoch_rot"},
            {AudiogramThresholdResult.ArrowUpBlue, "pfeil_hoch_blau"},
            {AudiogramThresholdResult.ArrowUpBlack, "pfeil_hoch_sw"}
        };
    }
}
