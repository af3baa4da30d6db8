/*
 * Draws pure-tone audiogram results on a Windows Forms chart and builds the matching DevExpress
 * banded result grid. AddAudiogramImagesToChart has to run on a chart first, so that the marker
 * names AddMarker puts on data points resolve to registered images. With the shading option, that
 * includes the "Shaded" variants that LightenImage makes through LockBitmap and LightenColor.
 * UpdatePtaChart sets up a logarithmic frequency axis and a reversed dB axis, then adds three line
 * series per test: thresholds, bone values and UCL levels. Values below -10 are skipped, which
 * covers the -99 not-tested marker. UpdateAudioResultTable scans all tests to decide which bands
 * and columns to show, then fills one PtaResultTableRow per frequency of each test, writing by
 * reflection only the properties for that test's ear.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Pta;
using QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;
using QuareVel.TestViewer.Common.WindowsForms.Resources;
using AppResources = QuareVel.TestViewer.Common.WindowsForms.Resources.AppResources;

namespace QuareVel.TestViewer.Pta.WindowsForms
{
	/// <summary>
	/// Class PtaViewerHelper contains helper methods to update the Pta chart and result control.
	/// </summary>
	public static class PtaViewerHelper
	{
		#region public method AddAudiogramImagesToChart

		/// <summary>
		/// Method AddAudiogramImagesToChart add Pta test images to the specific graph
		/// </summary>
		/// <param name="chart">the reference to the chart</param>
		/// <param name="addShadedImages">If true, add shaded images for inactive color</param>
		/// <exception cref="ArgumentNullException"></exception>
		public static void AddAudiogramImagesToChart(Chart chart, bool addShadedImages = false)
		{
			// A null chart is rejected before any resource image is read, so no image is
			// registered on the failing call.
			if (chart == null)
			{
				throw new ArgumentNullException(nameof(chart));
			}

			// Each key is an image-name constant that AddMarker later writes into
			// DataPoint.MarkerImage. The map covers every name AddMarker can assign, so any marker
			// it picks has a registered image here.
			var images = new Dictionary<string, Image>
			             {
				             { ImageNameAudiogramLoudspeakerBoth, AppResources.AudiogramLoudspeakerBoth },
				             { ImageNameAudiogramLoudspeakerLeft, AppResources.AudiogramLoudspeakerLeft },
				             { ImageNameAudiogramLoudspeakerRight, AppResources.AudiogramLoudspeakerRight },
				             { ImageNameBoneForehead, AppResources.Bone_Forehead },
				             { ImageNameBoneForeheadNotHeard, AppResources.Bone_Forehead_Not_Heard },
				             { ImageNameLeftEarAirMask, AppResources.Left_Ear_Air_Mask },
				             { ImageNameLeftEarAirMaskNotHeard, AppResources.Left_Ear_Air_Mask_Not_Heard },
				             { ImageNameLeftEarAirNotHeared, AppResources.Left_Ear_Air_Not_Heared },
				             { ImageNameLeftEarAirThreshold, AppResources.Left_Ear_Air_Threshold },
				             { ImageNameLeftEarBoneForeheadMask, AppResources.Left_Ear_Bone_Forehead_Mask },
				             { ImageNameLeftEarBoneForeheadMaskNotHeard, AppResources.Left_Ear_Bone_Forehead_Mask_Not_Heard },
				             { ImageNameLeftEarBoneMastoidMask, AppResources.Left_Ear_Bone_Mastoid_Mask },
				             { ImageNameLeftEarBoneMastoidMaskIso, AppResources.Left_Ear_Bone_Mastoid_Mask_Iso },
				             { ImageNameLeftEarBoneMastoidMaskNotHeard, AppResources.Left_Ear_Bone_Mastoid_Mask_Not_Heard },
				             { ImageNameLeftEarBoneMastoidMaskNotHeardIso, AppResources.Left_Ear_Bone_Mastoid_Mask_Not_Heard_Iso },
				             { ImageNameLeftEarBoneNotHeard, AppResources.Left_Ear_Bone_Not_Heard },
				             { ImageNameLeftEarBoneNotHearedIso, AppResources.Left_Ear_Bone_Not_Heared_Iso },
				             { ImageNameLeftEarBoneThreshold, AppResources.Left_Ear_Bone_Threshold },
				             { ImageNameLeftEarBoneThresholdIso, AppResources.Left_Ear_Bone_Threshold_Iso },
				             { ImageNameLeftEarNotHeard, AppResources.Left_Ear_Not_Heard },
				             { ImageNameNotHeard, AppResources.Not_Heard },
				             { ImageNamepfeilHochBlau, AppResources.pfeil_hoch_blau },
				             { ImageNamepfeilHochRot, AppResources.pfeil_hoch_rot },
				             { ImageNamepfeilHochSw, AppResources.pfeil_hoch_sw },
				             { ImageNameRightEarAirMask, AppResources.Right_Ear_Air_Mask },
				             { ImageNameRightEarAirMaskNotHeard, AppResources.Right_Ear_Air_Mask_Not_Heard },
				             { ImageNameRightEarAirNotHeared, AppResources.Right_Ear_Air_Not_Heared },
				             { ImageNameRightEarAirThreshold, AppResources.Right_Ear_Air_Threshold },
				             { ImageNameRightEarBoneForeheadMask, AppResources.Right_Ear_Bone_Forehead_Mask },
				             { ImageNameRightEarBoneForeheadMaskNotHeard, AppResources.Right_Ear_Bone_Forehead_Mask_Not_Heard },
				             { ImageNameRightEarBoneMastoidMask, AppResources.Right_Ear_Bone_Mastoid_Mask },
				             { ImageNameRightEarBoneMastoidMaskIso, AppResources.Right_Ear_Bone_Mastoid_Mask_Iso },
				             { ImageNameRightEarBoneMastoidMaskNotHeard, AppResources.Right_Ear_Bone_Mastoid_Mask_Not_Heard },
				             { ImageNameRightEarBoneMastoidMaskNotHeardIso, AppResources.Right_Ear_Bone_Mastoid_Mask_Not_Heard_Iso },
				             { ImageNameRightEarBoneNotHeard, AppResources.Right_Ear_Bone_Not_Heard },
				             { ImageNameRightEarBoneNotHeardIso, AppResources.Right_Ear_Bone_Not_Heard_Iso },
				             { ImageNameRightEarBoneThreshold, AppResources.Right_Ear_Bone_Threshold },
				             { ImageNameRightEarBoneThresholdIso, AppResources.Right_Ear_Bone_Threshold_Iso },
				             { ImageNameRightEarNotHeard, AppResources.Right_Ear_Not_Heard },
				             { ImageNameuBl, AppResources.u_bl },
				             { ImageNameuRt, AppResources.u_rt },
				             { ImageNameuSw, AppResources.u_sw }
			             };

			// With addShadedImages, each image is registered twice: once as it is, and once under
			// its key plus "Shaded", lightened by 0.5. AddMarker appends that same suffix for
			// shaded curves, so shaded markers only resolve on charts prepared with this flag.
			foreach (var image in images)
			{
				chart.Images.Add(new NamedImage(image.Key, image.Value));
				if (addShadedImages)
				{
					// LightenImage draws into a new Bitmap, so the resource image under the plain
					// key is left unchanged.
					chart.Images.Add(new NamedImage(image.Key + "Shaded", LightenImage(image.Value, 0.5)));
				}
			}
		}

		#endregion

		#region public method UpdatePtaChart

		/// <summary>
		/// Method UpdatePtaChart updates the Pta chart.
		/// </summary>
		/// <param name="testDetail">the Pta test information</param>
		/// <param name="ptaChart">the Pta chart</param>
		/// <param name="colorChartArea">if true, color area</param>
		/// <param name="shadedCurve">if true, shaded curve</param>
		/// <param name="clearChart">if true, clear chart</param>
		/// <exception cref="ArgumentNullException">Thrown of ptaChart or ptaChart.ChartAreas is null</exception>
		public static void UpdatePtaChart(PtaTestInformation testDetail, Chart ptaChart, bool colorChartArea = false, bool shadedCurve = false, bool clearChart = true)
		{
			if (ptaChart == null)
			{
				throw new ArgumentNullException(nameof(ptaChart));
			}

			if (ptaChart.ChartAreas == null)
			{
				throw new ArgumentNullException(nameof(ptaChart.ChartAreas));
			}

			// The area is looked up by the fixed name "ptaChartArea" and created only when
			// missing, so repeated calls reuse and reconfigure the same area instead of stacking
			// new ones.
			var ptaChartArea = ptaChart.ChartAreas.FindByName("ptaChartArea");

			if (ptaChartArea == null)
			{
				ptaChartArea = new ChartArea("ptaChartArea");

				ptaChart.ChartAreas.Add(ptaChartArea);
			}

			// The frequency list may be null even when testDetail is set; the threshold loop below
			// handles that through numberData, and the axis maximum falls back to 16000.
			var frequencyList = testDetail?.AudiogramFrequencyList;
			// With clearChart false, the axes, labels and existing series are left as they are and
			// only the new curves are appended. This lets a caller overlay another test, for
			// example with shadedCurve, on a chart set up by an earlier call.
			if (clearChart)
			{
				if (ptaChart.Series != null && ptaChart.Series.Any())
				{
					ptaChart.Series.Clear();
				}

				if (ptaChartArea.AxisX.CustomLabels != null && ptaChartArea.AxisX.CustomLabels.Any())
				{
					ptaChartArea.AxisX.CustomLabels.Clear();
				}

				// No data to display
				if (testDetail == null)
				{
					// The no-data view switches both axes to a plain linear 0 to 10 range, so the
					// callout below can be placed with small axis coordinates.
					ptaChartArea.AxisX.IsLogarithmic = false;
					ptaChartArea.AxisX.Minimum = 0.0;
					ptaChartArea.AxisX.Maximum = 10.0;
					ptaChartArea.AxisY.Minimum = 0.0;
					ptaChartArea.AxisY.Maximum = 10.0;

					var annotations = ptaChart.Annotations;
					// With IsSizeAlwaysRelative false, X, Y, Width and Height are taken in axis
					// units. The cloud therefore spans about 4 to 7 on X and 3 to 7 on Y of the 0
					// to 10 grid, with the no-data text centered in it.
					var calloutAnnotation = new CalloutAnnotation
					                        {
						                        AxisX                = ptaChartArea.AxisX,
						                        AxisY                = ptaChartArea.AxisY,
						                        IsSizeAlwaysRelative = false,
						                        CalloutStyle         = CalloutStyle.Cloud,
						                        BackColor            = Color.WhiteSmoke,
						                        Y                    = 3.0,
						                        X                    = 4.0,
						                        Height               = 4.0,
						                        Width                = 3.0,
						                        Text                 = AppResources.Common_NoDataToDisplay,
						                        Alignment            = ContentAlignment.MiddleCenter
					                        };

					annotations.Add(calloutAnnotation);

					// Returning here skips the series building below, which reads testDetail's ear
					// and lists.
					return;
				}

				// Set some special drawing options
				ptaChartArea.AxisX.IsLogarithmic = true;
				// Base 10 matches CreateLogarithmicLabel, which gives each label's start and end
				// as base-10 logarithms of the frequency.
				ptaChartArea.AxisX.LogarithmBase = 10.0;
				// The X range ends just past the highest tested frequency, or at 16000 when there
				// is no frequency list. For a list that tops out at 8000, the axis runs from 125
				// to 8001, so the last point is not drawn on the edge.
				var maxAudiogramFreq = frequencyList != null
					                       ? frequencyList.Max()
					                       : 16000;
				ptaChartArea.AxisX.Minimum = 125;
				ptaChartArea.AxisX.Maximum = maxAudiogramFreq + 1;
				ptaChartArea.AxisX.Title   = CybeVoResources.Common_Abrevation_KiloHertz;

				ptaChartArea.AxisX.TitleAlignment = StringAlignment.Far;
				ptaChartArea.AxisX.IsLabelAutoFit = false;
				// The dB axis is reversed so that larger hearing levels plot lower: -10 sits at
				// the top, 110 at the bottom, with grid lines every 10.
				ptaChartArea.AxisY.IsReversed     = true;
				ptaChartArea.AxisY.Minimum        = -10.0;
				ptaChartArea.AxisY.Maximum        = 110.0;
				ptaChartArea.AxisY.Title          = CybeVoResources.Common_dbhl;
				ptaChartArea.AxisY.Interval       = 10.0;
				ptaChartArea.AxisY.IsLabelAutoFit = false;

				// Enables coloring of areas.
				if (colorChartArea)
				{
					// Each band runs from IntervalOffset to IntervalOffset plus StripWidth: green
					// from -10 to 20, peach from 20 to 40 and grey from 40 to 110. Together they
					// cover the whole Y range with no gap.
					ptaChartArea.AxisY.StripLines.Add(item: new StripLine
					                                        {
						                                        StripWidth     = 30,
						                                        IntervalOffset = -10,
						                                        BackColor      = Color.PaleGreen
					                                        });
					ptaChartArea.AxisY.StripLines.Add(item: new StripLine
					                                        {
						                                        StripWidth     = 20,
						                                        IntervalOffset = 20,
						                                        BackColor      = Color.PeachPuff
					                                        });
					ptaChartArea.AxisY.StripLines.Add(item: new StripLine
					                                        {
						                                        StripWidth     = 70,
						                                        IntervalOffset = 40,
						                                        BackColor      = Color.Gainsboro
					                                        });
				}

				//Add Custom labels to display X-axis properly
				if (ptaChartArea.AxisX.CustomLabels != null)
				{
					// Custom labels are only added when a frequency list exists; with a null list,
					// no custom labels are added after the clearing above.
					if (frequencyList != null)
					{
						// When 125 is not among the tested frequencies, one extra 125 label is
						// added before the fixed list, which adds 125 again in any case.
						if (!frequencyList.Contains(125))
						{
							ptaChartArea.AxisX.CustomLabels.Add(CreateLogarithmicLabel(125));
						}

						// The label set is fixed and does not depend on which frequencies were
						// tested. Each label's text is the frequency divided by 1000, so 1500
						// shows as 1.5 and 125 as 0.125.
						var labelValues = new[] { 125, 250, 500, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 12000, 16000 };
						foreach (var value in labelValues)
						{
							ptaChartArea.AxisX.CustomLabels.Add(CreateLogarithmicLabel(value));
						}
					}
				}

				// A solid black line from (125, 0) to (highest frequency, 0) marks the 0 dB level
				// across the plotted range. It is added before the test curves, so it comes first
				// in the series collection.
				ptaChart.Series?.Add(item: CreateLineTypeSeries(125,
				                                                0,
				                                                maxAudiogramFreq,
				                                                0,
				                                                Color.Black));
			}

			Color colorSeries;
			// Left-ear curves are blue and right-ear curves red. Every other ear code, loudspeaker
			// codes included, is drawn black.
			switch (testDetail.Ear)
			{
				case DeviceEarCode.LeftEar:
					colorSeries = Color.Blue;
					break;
				case DeviceEarCode.RightEar:
					colorSeries = Color.Red;
					break;
				default:
					colorSeries = Color.Black;
					break;
			}

			if (shadedCurve)
			{
				// For a shaded curve, each color channel is raised by 127.5 and capped at 255. Red
				// (255, 0, 0) becomes (255, 127, 127) and blue becomes (127, 127, 255).
				colorSeries = LightenColor(colorSeries, 0.5);
			}

			// thresholdSeries holds the main audiogram curve. Its points pair
			// AudiogramThresholdList with AudiogramFrequencyList position by position.
			var thresholdSeries = new Series
			                      {
				                      Color = colorSeries
			                      };

			var thresholdPoints     = thresholdSeries.Points;
			// lastThresholdPoints holds the previously plotted frequency, not a count. It starts
			// at 0, so any positive first frequency counts as a skip in the test below.
			var lastThresholdPoints = 0;
			var thresholdValues     = testDetail.AudiogramThresholdList;
			var resultData          = testDetail.AudiogramThresholdResultList;
			// Only positions present in both arrays are plotted. With 11 frequencies and 9
			// thresholds, numberData is 9; with either array null it is 0 and the loop adds
			// nothing.
			var numberData          = frequencyList == null || thresholdValues == null ? 0 : Math.Min(frequencyList.Length, thresholdValues.Length);
			for (var i = 0; i < numberData; i++)
			{
				var frequencyValue = frequencyList[i];
				var thresholdValue = thresholdValues[i];

				// Values below -10 lie beyond the top of the reversed Y axis, and this includes
				// NotTestedValue (-99). Such positions get no point, and lastThresholdPoints is
				// not moved for them.
				if (thresholdValue < -10)
				{
					continue;
				}

				var pointIndex = thresholdPoints.AddXY(frequencyValue, thresholdValue);
				var point      = thresholdPoints[pointIndex];

				// Use different pattern if the tone correspond to a frequency skip.
				if (frequencyValue > lastThresholdPoints * 2)
				{
					// A point more than double the previous plotted frequency gets dash style
					// NotSet. After 1000, a point at 3000 qualifies because 3000 > 2000, while a
					// point at 1500 keeps the point's default style.
					point.BorderDashStyle = ChartDashStyle.NotSet;
				}

				// When result codes exist, each code picks the marker for its point. A position
				// past the end of the result list gets no marker from this method.
				if (resultData != null)
				{
					if (i < resultData.Length)
					{
						var symbolTitle = (AudiogramThresholdResult)(short)resultData[i];
						AddMarker(symbolTitle, point, shadedCurve);
					}
				}
				else
				{
					AudiogramThresholdResult defaultResult;
					// Without result codes, the marker comes from the ear and ProbeType. ProbeType
					// 2929 or 2930 selects the mastoid bone symbol and any other value the air
					// threshold symbol. Any ear other than the left one gets the right-side
					// symbol.
					if (testDetail.ProbeType is >= 2929 and <= 2930)
					{
						defaultResult = testDetail.Ear == DeviceEarCode.LeftEar ? AudiogramThresholdResult.BoneConductLeftMastoid : AudiogramThresholdResult.BoneConductRightMastoid;
					}
					else
					{
						defaultResult = testDetail.Ear == DeviceEarCode.LeftEar ? AudiogramThresholdResult.AirConductLeft : AudiogramThresholdResult.AirConductRight;
					}

					AddMarker(defaultResult, point, shadedCurve);
				}

				// This is updated only for plotted points, so a skipped -99 position makes the
				// next point compare against the last frequency actually drawn.
				lastThresholdPoints = frequencyValue;
			}

			// Bone values go into a second line series in the same color. They are paired with
			// AudiogramFrequencyList by position, and the loop stops at the end of the shorter of
			// the two arrays.
			var boneColorSeries = new Series
			                      {
				                      Color = colorSeries
			                      };

			var bonePoints          = boneColorSeries.Points;
			var leftToRightPoints   = testDetail.ThresholdsBoneList;
			var lastBonePointsUsed  = 0;
			var symbolValuesBoneUse = testDetail.SymbolsBoneList;

			if (leftToRightPoints != null)
			{
				lastBonePointsUsed = 0;

				for (var leftToRightIndex = 0; leftToRightIndex < frequencyList.Length; leftToRightIndex++)
				{
					if (leftToRightIndex >= leftToRightPoints.Length)
					{
						break;
					}

					var frequencyValue = frequencyList[leftToRightIndex];
					var boneValue      = leftToRightPoints[leftToRightIndex];

					if (boneValue < -10)
					{
						continue;
					}

					var pointIndex = bonePoints.AddXY(frequencyValue, boneValue);
					var point      = bonePoints[pointIndex];

					// Bone points use the opposite test. A frequency at most double the previous
					// bone frequency is dashed, and a larger step is NotSet: after 1000, a point
					// at 2000 is dashed and one at 3000 is not. The first bone point compares
					// against 0 and so is NotSet.
					point.BorderDashStyle = frequencyValue <= lastBonePointsUsed * 2
						                        ? ChartDashStyle.Dash
						                        : ChartDashStyle.NotSet;

					// Like lastThresholdPoints, this tracks only plotted bone frequencies, because
					// skipped values leave the loop before reaching here.
					lastBonePointsUsed = frequencyValue;

					// Markers come from SymbolsBoneList at the same position. A position past the
					// end of that list leaves the point without a marker from this method.
					if (leftToRightIndex < symbolValuesBoneUse.Length)
					{
						var boneTitle = (AudiogramThresholdResult)(short)symbolValuesBoneUse[leftToRightIndex];
						AddMarker(boneTitle, point, shadedCurve);
					}
				}
			}

			// The third series plots UclLevelList, with markers from UclSymbolList, in the same
			// color as the other two.
			var noHeardSeries = new Series
			                    {
				                    Color = colorSeries
			                    };

			var noHeardPoints         = noHeardSeries.Points;
			var noHeardValues         = testDetail.UclLevelList;
			var noHeardSymbolValues   = testDetail.UclSymbolList;

			if (noHeardValues != null)
			{
				for (var noHeardIndex = 0; noHeardIndex < frequencyList.Length; noHeardIndex++)
				{
					if (noHeardIndex >= noHeardValues.Length)
					{
						break;
					}

					var frequencyValue = frequencyList[noHeardIndex];
					var noHeardValue   = noHeardValues[noHeardIndex];

					if (noHeardValue < -10)
					{
						continue;
					}

					var pointIndex = noHeardPoints.AddXY(frequencyValue, noHeardValue);
					var point      = noHeardPoints[pointIndex];

					// UCL points are always NotSet, whatever the frequency step between them.
					point.BorderDashStyle = ChartDashStyle.NotSet;

					if (noHeardIndex < noHeardSymbolValues.Length)
					{
						var noHeardTitle = (AudiogramThresholdResult)(short)noHeardSymbolValues[noHeardIndex];
						AddMarker(noHeardTitle, point, shadedCurve);
					}
				}
			}

			// An empty series gets one placeholder point at 1000 and -10, the top edge of the Y
			// range. This way all three series are always added with at least one point, in the
			// fixed order threshold, bone, UCL.
			if (thresholdSeries.Points.Count == 0)
			{
				thresholdSeries.Points.AddXY(1000, -10);
				thresholdSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
			}

			// All three curve series are lines two pixels wide; the per-point dash styles set in
			// the loops vary how the line is drawn.
			thresholdSeries.ChartType   = SeriesChartType.Line;
			thresholdSeries.BorderWidth = 2;
			ptaChart.Series?.Add(thresholdSeries);

			if (boneColorSeries.Points.Count == 0)
			{
				boneColorSeries.Points.AddXY(1000, -10);
				boneColorSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
			}

			boneColorSeries.ChartType   = SeriesChartType.Line;
			boneColorSeries.BorderWidth = 2;
			ptaChart.Series.Add(boneColorSeries);

			if (noHeardSeries.Points.Count == 0)
			{
				noHeardSeries.Points.AddXY(1000, -10);
				noHeardSeries.Points[0].BorderDashStyle = ChartDashStyle.NotSet;
			}

			noHeardSeries.ChartType   = SeriesChartType.Line;
			noHeardSeries.BorderWidth = 2;
			ptaChart.Series.Add(noHeardSeries);
		}

		#endregion

		#region public method UpdateAudioResultTable

		/// <summary>
		/// Method UpdateAudioResultTable update the result grid
		/// </summary>
		/// <param name="gridControl">the gird control</param>
		/// <param name="bandedGridView">the View of the grid</param>
		/// <param name="testDetails">the result to display</param>
		public static void UpdateAudioResultTable(GridControl gridControl, BandedGridView bandedGridView, List<PtaTestInformation> testDetails)
		{
			// Both calls run before the empty check, so the view is initialized and made read-only
			// even when the list is null or empty.
			DevExpressGridViewHelper.InitializeGridView(bandedGridView);
			DevExpressGridViewHelper.SetReadOnly(bandedGridView);

			if (testDetails == null || !testDetails.Any())
			{
				return;
			}

			// The flags are combined over all tests, so a column group appears as soon as any test
			// has data for it. A single test with one air value other than -99 turns on the whole
			// air group.
			bool showLeft                  = false, showRight = false, showAirThreshold = false, showMaskingAir = false;
			bool showBoneThreshold         = false, showMaskingBone                     = false,
			     showNotHeard              = false;
			var rightColor                 = Color.Blue;
			var rightUncertainColor        = Color.LightSkyBlue;
			var leftColor                  = Color.Red;
			var leftUncertainColor         = Color.DarkSalmon;

			foreach (var testResult in testDetails)
			{
				// Loudspeaker ear codes count as left or right here, while the chart coloring in
				// UpdatePtaChart draws them black.
				if (testResult.Ear == DeviceEarCode.LeftEar || testResult.Ear == DeviceEarCode.LeftLoudspeaker)
				{
					showLeft = true;
				}

				if (testResult.Ear == DeviceEarCode.RightEar || testResult.Ear == DeviceEarCode.RightLoudspeaker)
				{
					showRight = true;
				}

				// A list counts as present only if it holds at least one entry other than
				// NotTestedValue; a list made only of -99 values hides its columns.
				showAirThreshold  = showAirThreshold || (testResult.AudiogramThresholdList != null && testResult.AudiogramThresholdList.Any(v => v != NotTestedValue));
				showMaskingAir    = showMaskingAir || (testResult.MaskingAirList != null && testResult.MaskingAirList.Any(v => v != NotTestedValue));
				showBoneThreshold = showBoneThreshold || (testResult.ThresholdsBoneList != null && testResult.ThresholdsBoneList.Any(v => v != NotTestedValue));
				showMaskingBone   = showMaskingBone || (testResult.MaskingBoneList != null && testResult.MaskingBoneList.Any(v => v != NotTestedValue));
				showNotHeard      = showNotHeard || (testResult.UclLevelList != null && testResult.UclLevelList.Any(v => v != NotTestedValue));
			}

			// With both ears present, each measurement group gets child bands (Result and Mask, or
			// UCL) and its columns are captioned Right and Left. With one ear, the columns sit
			// directly in the group band and are captioned Result and Mask.
			var showLeftAndRight = showLeft && showRight;

			// Bands are rebuilt from scratch on each call, and the CreateGridBand calls below add
			// them in display order: frequency, air, bone, UCL.
			bandedGridView.Bands.Clear();

			// The frequency band is always visible and has an empty caption, so only the group
			// bands carry titles.
			var rootFrequencyBand = CreateGridBand(caption: string.Empty,
			                                       isVisible: true,
			                                       gridBandCreationFactory: () => bandedGridView.Bands.Add());

			var rootAirConductionBand = CreateGridBand(caption: $"Air ({CybeVoResources.Common_dbhl})",
			                                           isVisible: showAirThreshold,
			                                           gridBandCreationFactory: () => bandedGridView.Bands.Add());

			// These child bands stay null unless both ears are present. Every later use checks
			// showLeftAndRight before choosing them over the root band.
			GridBand airConductionBand = null;
			GridBand airMaskingBand    = null;

			if (showLeftAndRight)
			{
				airConductionBand = CreateGridBand(caption: "Result",
				                                   isVisible: showAirThreshold && showLeftAndRight,
				                                   gridBandCreationFactory: () => rootAirConductionBand.Children.Add());

				airMaskingBand = CreateGridBand(caption: "Mask",
				                                isVisible: showMaskingAir && showLeftAndRight,
				                                gridBandCreationFactory: () => rootAirConductionBand.Children.Add());
			}

			var rootBoneConductionBand = CreateGridBand(caption: $"Bone ({CybeVoResources.Common_dbhl})",
			                                            isVisible: showBoneThreshold,
			                                            gridBandCreationFactory: () => bandedGridView.Bands.Add());

			GridBand boneConductionBand = null;
			GridBand boneMaskingBand    = null;

			if (showLeftAndRight)
			{
				boneConductionBand = CreateGridBand(caption: "Result",
				                                    isVisible: showBoneThreshold && showLeftAndRight,
				                                    gridBandCreationFactory: () => rootBoneConductionBand.Children.Add());

				boneMaskingBand = CreateGridBand(caption: "Mask",
				                                 isVisible: showMaskingBone && showLeftAndRight,
				                                 gridBandCreationFactory: () => rootBoneConductionBand.Children.Add());
			}

			var rootUclBand = CreateGridBand(caption: $"UCL ({CybeVoResources.Common_dbhl})",
			                                 isVisible: showNotHeard,
			                                 gridBandCreationFactory: () => bandedGridView.Bands.Add());

			GridBand uclBand = null;

			if (showLeftAndRight)
			{
				uclBand = CreateGridBand(caption: "UCL",
				                         isVisible: showNotHeard && showLeftAndRight,
				                         gridBandCreationFactory: () => rootUclBand.Children.Add());
			}

			// One column factory is shared by all columns. Each column is created in the view's
			// Columns collection and then tied to its band through OwnerBand in CreateGridColumn.
			Func<BandedGridColumn> bandedGridColumnFactory = () => bandedGridView.Columns.Add();

			// Using nameof for fieldName ties the column to the PtaResultTableRow property of the
			// same name.
			var frequencyColumn = CreateGridColumn(caption: string.Empty,
			                                       fieldName: nameof(PtaResultTableRow.Frequency),
			                                       isVisible: true,
			                                       gridColumnFactory: bandedGridColumnFactory,
			                                       columnOwnerBand: rootFrequencyBand);

			// The frequency column is right-aligned after CreateGridColumn centered it, and it
			// gets TableFont without any color.
			frequencyColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			frequencyColumn.AppearanceCell.TextOptions.HAlignment   = DevExpress.Utils.HorzAlignment.Far;
			frequencyColumn.AppearanceCell.Font                     = TableFont;

			if (showAirThreshold)
			{
				// Within each group, right-ear columns are added before left-ear ones. They use
				// leftColor (red) on a translucent leftUncertainColor, matching the red used for
				// the right ear in UpdatePtaChart, while left-ear columns use the blue pair.
				if (showRight)
				{
					var airConductionmnCaption = showLeftAndRight
						                             ? "Right"
						                             : "Result";

					var airConductionColumnRight = CreateGridColumn(caption: airConductionmnCaption,
					                                                fieldName: nameof(PtaResultTableRow.AirConductionValueRight),
					                                                isVisible: true,
					                                                gridColumnFactory: bandedGridColumnFactory,
					                                                columnOwnerBand: showLeftAndRight ? airConductionBand : rootAirConductionBand);

					// An alpha of 80 out of 255 makes the background about 31% opaque.
					ApplyAppearance(column: airConductionColumnRight,
					                foreColor: leftColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: leftUncertainColor));

					var airMaskingCaption = showLeftAndRight
						                        ? "Right"
						                        : "Mask";

					// Masking columns are created even without masking data; showMaskingAir only
					// decides whether they are visible.
					var airMaskingColumnRight = CreateGridColumn(caption: airMaskingCaption,
					                                             fieldName: nameof(PtaResultTableRow.AirMaskingValueRight),
					                                             isVisible: showMaskingAir,
					                                             gridColumnFactory: bandedGridColumnFactory,
					                                             columnOwnerBand: showLeftAndRight ? airMaskingBand : rootAirConductionBand);

					ApplyAppearance(column: airMaskingColumnRight,
					                foreColor: leftColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: leftUncertainColor));
				}

				// The left-ear columns mirror the right-ear ones, with the Left fields and the
				// blue colors.
				if (showLeft)
				{
					var airConductionmnCaption = showLeftAndRight
						                             ? "Left"
						                             : "Result";

					var airConductionColumnleft = CreateGridColumn(caption: airConductionmnCaption,
					                                               fieldName: nameof(PtaResultTableRow.AirConductionValueLeft),
					                                               isVisible: true,
					                                               gridColumnFactory: bandedGridColumnFactory,
					                                               columnOwnerBand: showLeftAndRight ? airConductionBand : rootAirConductionBand);

					ApplyAppearance(column: airConductionColumnleft,
					                foreColor: rightColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: rightUncertainColor));

					var airMaskingCaption = showLeftAndRight
						                        ? "Left"
						                        : "Mask";

					var airMaskingColumnLeft = CreateGridColumn(caption: airMaskingCaption,
					                                            fieldName: nameof(PtaResultTableRow.AirMaskingValueLeft),
					                                            isVisible: showMaskingAir,
					                                            gridColumnFactory: bandedGridColumnFactory,
					                                            columnOwnerBand: showLeftAndRight ? airMaskingBand : rootAirConductionBand);

					ApplyAppearance(column: airMaskingColumnLeft,
					                foreColor: rightColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: rightUncertainColor));
				}
			}

			// Bone threshold
			if (showBoneThreshold)
			{
				// The bone columns repeat the air layout, with the bone fields and the bone bands.
				if (showRight)
				{
					var boneConductionmnCaption = showLeftAndRight
						                              ? "Right"
						                              : "Result";

					var boneConductionColumnRight = CreateGridColumn(caption: boneConductionmnCaption,
					                                                 fieldName: nameof(PtaResultTableRow.BoneConductionValueRight),
					                                                 isVisible: true,
					                                                 gridColumnFactory: bandedGridColumnFactory,
					                                                 columnOwnerBand: showLeftAndRight ? boneConductionBand : rootBoneConductionBand);

					ApplyAppearance(column: boneConductionColumnRight,
					                foreColor: leftColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: leftUncertainColor));

					var boneMaskingCaption = showLeftAndRight
						                         ? "Right"
						                         : "Mask";

					var boneMaskingColumnRight = CreateGridColumn(caption: boneMaskingCaption,
					                                              fieldName: nameof(PtaResultTableRow.BoneMaskingValueRight),
					                                              isVisible: showMaskingBone,
					                                              gridColumnFactory: bandedGridColumnFactory,
					                                              columnOwnerBand: showLeftAndRight ? boneMaskingBand : rootBoneConductionBand);

					ApplyAppearance(column: boneMaskingColumnRight,
					                foreColor: leftColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: leftUncertainColor));
				}

				if (showLeft)
				{
					var boneConductionmnCaption = showLeftAndRight
						                              ? "Left"
						                              : "Result";

					var boneConductionColumnleft = CreateGridColumn(caption: boneConductionmnCaption,
					                                                fieldName: nameof(PtaResultTableRow.BoneConductionValueLeft),
					                                                isVisible: true,
					                                                gridColumnFactory: bandedGridColumnFactory,
					                                                columnOwnerBand: showLeftAndRight ? boneConductionBand : rootBoneConductionBand);

					ApplyAppearance(column: boneConductionColumnleft,
					                foreColor: rightColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: rightUncertainColor));

					var boneMaskingCaption = showLeftAndRight
						                         ? "Left"
						                         : "Mask";

					var boneMaskingColumnLeft = CreateGridColumn(caption: boneMaskingCaption,
					                                             fieldName: nameof(PtaResultTableRow.BoneMaskingValueLeft),
					                                             isVisible: showMaskingBone,
					                                             gridColumnFactory: bandedGridColumnFactory,
					                                             columnOwnerBand: showLeftAndRight ? boneMaskingBand : rootBoneConductionBand);

					ApplyAppearance(column: boneMaskingColumnLeft,
					                foreColor: rightColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: rightUncertainColor));
				}
			}

			// Not heard
			if (showNotHeard)
			{
				// UCL has no masking column, only one value column per ear.
				if (showRight)
				{
					var uclRightCaption = showLeftAndRight
						                      ? "Right"
						                      : "Result";

					var uclColumnRight = CreateGridColumn(caption: uclRightCaption,
					                                      fieldName: nameof(PtaResultTableRow.UclValueRight),
					                                      isVisible: true,
					                                      gridColumnFactory: bandedGridColumnFactory,
					                                      columnOwnerBand: showLeftAndRight ? uclBand : rootUclBand);

					ApplyAppearance(column: uclColumnRight,
					                foreColor: leftColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: leftUncertainColor));
				}

				if (showLeft)
				{
					var uclLeftCaption = showLeftAndRight
						                     ? "Left"
						                     : "Result";

					var uclColumnLeft = CreateGridColumn(caption: uclLeftCaption,
					                                     fieldName: nameof(PtaResultTableRow.UclValueLeft),
					                                     isVisible: true,
					                                     gridColumnFactory: bandedGridColumnFactory,
					                                     columnOwnerBand: showLeftAndRight ? uclBand : rootUclBand);

					ApplyAppearance(column: uclColumnLeft,
					                foreColor: rightColor,
					                backColor: Color.FromArgb(alpha: 80, baseColor: rightUncertainColor));
				}
			}

			//*** NOW ADD THE DATA ***
			var rows = new List<PtaResultTableRow>();
			// Rows are appended per test and per frequency, so two tests with 11 frequencies each
			// give 22 rows. Each row fills only the properties for its test's ear, leaving the
			// other ear's cells empty.
			foreach (var testInformation in testDetails)
			{
				// An ear code that is neither left nor right leaves channel empty. Names such as
				// "AirConductionValue" then match no property, so the row gets only its Frequency
				// text.
				var channel = string.Empty;
				if (testInformation.Ear == DeviceEarCode.LeftEar || testInformation.Ear == DeviceEarCode.LeftLoudspeaker)
				{
					channel = "Left";
				}
				else if (testInformation.Ear == DeviceEarCode.RightEar || testInformation.Ear == DeviceEarCode.RightLoudspeaker)
				{
					channel = "Right";
				}

				// The row count for a test is the length of its AudiogramFrequencyList, which is
				// read here without a null check.
				for (var freqIndex = 0; freqIndex < testInformation.AudiogramFrequencyList.Length; freqIndex++)
				{
					var row = new PtaResultTableRow();

					var frequencyCent = testInformation.AudiogramFrequencyList[freqIndex];
					row.Frequency = GlobalTestHelper.GetFrequencyText(frequencyCent, useShortText: true);
					string propertyName;

					if (showAirThreshold)
					{
						// A cell shows "-" unless the list holds a value other than -99 at this
						// position. A tested value gets its number, a space and GetResultText: 35
						// with a not-heard code gives "35 " followed by that resource text, and 35
						// with any other code gives "35 ".
						var airConductionValue = "-";

						// AudiogramThresholdList and MaskingAirList are indexed by frequency
						// position with no length check. When present, they must be at least as long as
						// AudiogramFrequencyList whenever their column is shown.
						if (testInformation.AudiogramThresholdList != null &&
						    testInformation.AudiogramThresholdList[freqIndex] != NotTestedValue)
						{
							airConductionValue = $"{testInformation.AudiogramThresholdList[freqIndex]}";

							if (testInformation.AudiogramThresholdResultList != null && freqIndex < testInformation.AudiogramThresholdResultList.Length)
							{
								airConductionValue += " " + GetResultText(testInformation.AudiogramThresholdResultList[freqIndex]);
							}
						}

						if (showMaskingAir)
						{
							var airMaskingValue = "-";
							if (testInformation.MaskingAirList != null && testInformation.MaskingAirList[freqIndex] != NotTestedValue)
							{
								airMaskingValue = $"{testInformation.MaskingAirList[freqIndex]}";
							}

							// The property name is built from the ear, so a left test writes
							// AirMaskingValueLeft and a right test AirMaskingValueRight.
							propertyName = "AirMaskingValue" + channel;
							row[propertyName] = airMaskingValue;
						}

						propertyName = "AirConductionValue" + channel;
						row[propertyName] = airConductionValue;
					}

					if (showBoneThreshold)
					{
						var boneConductionValue = "-";

						if (testInformation.ThresholdsBoneList != null &&
						    testInformation.ThresholdsBoneList[freqIndex] != NotTestedValue)
						{
							boneConductionValue = $"{testInformation.ThresholdsBoneList[freqIndex]}";

							if (testInformation.SymbolsBoneList != null && freqIndex < testInformation.SymbolsBoneList.Length)
							{
								boneConductionValue += " " + GetResultText(testInformation.SymbolsBoneList[freqIndex]);
							}
						}

						propertyName = "BoneConductionValue" + channel;
						row[propertyName] = boneConductionValue;

						if (showMaskingBone)
						{
							var boneMaskingValue = "-";
							if (testInformation.MaskingBoneList != null && testInformation.MaskingBoneList[freqIndex] != NotTestedValue)
							{
								boneMaskingValue = $"{testInformation.MaskingBoneList[freqIndex]}";
							}

							propertyName = "BoneMaskingValue" + channel;
							row[propertyName] = boneMaskingValue;
						}
					}

					// UCL cells follow the same pattern as the air and bone cells, with symbols
					// from UclSymbolList.
					if (showNotHeard)
					{
						var notHeardValue = "-";

						if (testInformation.UclLevelList != null && testInformation.UclLevelList[freqIndex] != NotTestedValue)
						{
							notHeardValue = $"{testInformation.UclLevelList[freqIndex]}";

							if (testInformation.UclSymbolList != null && freqIndex < testInformation.UclSymbolList.Length)
							{
								notHeardValue += " " + GetResultText(testInformation.UclSymbolList[freqIndex]);
							}
						}

						propertyName = "UclValue" + channel;
						row[propertyName] = notHeardValue;
					}

					rows.Add(row);
				}

				// Need to re-assign binding context for managed datasource.
				// More information please refer to :
				// https://www.devexpress.com/support/center/question/Details/T746898/an-item-of-type-newitempopulated-is-associated-with-multiple-equal-rows
				gridControl.BindingContext = new System.Windows.Forms.BindingContext();

				// DataSource is set after each test's rows, always to the same growing list, so
				// after the loop the grid shows the rows of every test.
				gridControl.DataSource = rows;
			}

			// Column widths are fitted once, after all rows are bound.
			bandedGridView.BestFitColumns();
		}
		#endregion

		#region private method CreateGridColumn

		/// <summary>
		/// Method CreateGridColumn create a new column.
		/// </summary>
		/// <param name="caption">the caption of the column</param>
		/// <param name="fieldName">the field name of the column</param>
		/// <param name="isVisible">indicates if the column is visible</param>
		/// <param name="gridColumnFactory">the column factory</param>
		/// <param name="columnOwnerBand">the owner of the column band</param>
		/// <exception cref="ArgumentNullException">Thrown of column factory not known</exception>
		private static GridColumn CreateGridColumn(string caption, string fieldName, bool isVisible, Func<BandedGridColumn> gridColumnFactory, GridBand columnOwnerBand)
		{
			// A null factory is rejected. A factory that returns null is passed through, and the
			// caller then fails on its first use of the column.
			if (gridColumnFactory == null)
			{
				throw new ArgumentNullException(nameof(gridColumnFactory));
			}

			// Each new column is centered and bound by fieldName. OwnerBand places it under the
			// given band, which may be a child band or a root group band.
			var gridColumn = gridColumnFactory();
			if (gridColumn != null)
			{
				gridColumn.Caption = caption;
				gridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
				gridColumn.AppearanceCell.TextOptions.HAlignment   = DevExpress.Utils.HorzAlignment.Center;
				gridColumn.Visible                                 = isVisible;
				gridColumn.FieldName                               = fieldName;
				gridColumn.OwnerBand                               = columnOwnerBand;
			}

			return gridColumn;
		}
		#endregion

		#region private method ApplyAppearance

		/// <summary>
		/// Method ApplyAppearance set the appearance of the column.
		/// </summary>
		/// <param name="column">the column</param>
		/// <param name="foreColor">the fore color of the text</param>
		/// <param name="backColor">the background color</param>
		/// <param name="font">the font</param>
		/// <exception cref="ArgumentNullException">Thrown if column is unknown</exception>
		private static void ApplyAppearance(GridColumn column, Color foreColor, Color backColor, Font font = null)
		{
			if (column == null)
			{
				throw new ArgumentNullException(nameof(column));
			}

			column.AppearanceCell.ForeColor = foreColor;
			column.AppearanceCell.BackColor = backColor;
			// Every call in this class leaves font out, so the cells always get the shared
			// TableFont.
			if (font == null)
			{
				column.AppearanceCell.Font = TableFont;
			}
		}
		#endregion

		#region private method CreateGridBand

		/// <summary>
		/// Method CreateGridBand create a new band.
		/// </summary>
		/// <param name="caption">the caption of the bend</param>
		/// <param name="isVisible">indicates if the bend is visible</param>
		/// <param name="gridBandCreationFactory">the grid factory</param>
		/// <exception cref="ArgumentNullException">Thrown if gridBandCreationFactory is null</exception>
		private static GridBand CreateGridBand(string caption, bool isVisible, Func<GridBand> gridBandCreationFactory)
		{
			if (gridBandCreationFactory == null)
			{
				throw new ArgumentNullException(nameof(gridBandCreationFactory));
			}

			// As in CreateGridColumn, the factory decides where the band lives, the root
			// collection or a parent's Children. This method only sets the caption, the centering
			// and the visibility.
			var gridBand = gridBandCreationFactory();
			if (gridBand != null)
			{
				gridBand.Caption           = caption;
				gridBand.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
				gridBand.Visible           = isVisible;
			}

			return gridBand;
		}
		#endregion

		#region private method CreateLogarithmicLabel

		/// <summary>
		/// Method CreateLogarithmicLabel creates logarithmic label.
		/// </summary>
		/// <param name="value">the frequency</param>
		/// <returns>the created label</returns>
		private static CustomLabel CreateLogarithmicLabel(double value)
		{
			// The label spans from value/factor to value*factor on the log scale. For 1000 that is
			// log10(666.7) ≈ 2.82 to log10(1500) ≈ 3.18, with text "1". Above 8000 the narrower
			// factor 1.25 is used, so 12000 spans 9600 to 15000 and shows "12".
			double factor    = 1.5;
			if (value > 8000)
			{
				factor = 1.25;
			}

			// The text is formatted with the invariant culture, so 125 shows as 0.125 with a
			// period whatever the UI culture.
			var customLabel = new CustomLabel(Math.Log10(value / factor),
			                                  Math.Log10(value * factor),
			                                  (value / 1000).ToString(CultureInfo.InvariantCulture),
			                                  0,
			                                  LabelMarkStyle.LineSideMark,
			                                  GridTickTypes.All);

			return customLabel;
		}

		#endregion

		#region private method AddMarker

		/// <summary>
		/// Method AddMarker adds the symbol.
		/// </summary>
		/// <param name="result">the result symbol</param>
		/// <param name="point">the data point to add symbol</param>
		/// <param name="shaded">should be drawn shaded</param>
		private static void AddMarker(AudiogramThresholdResult result, DataPoint point, bool shaded = false)
		{
			// Each result code maps to one image-name constant; a code not listed here leaves
			// MarkerImage as it was.
			switch (result)
			{
				case AudiogramThresholdResult.AirConductLeft:
					point.MarkerImage = ImageNameLeftEarAirThreshold;
					break;

				case AudiogramThresholdResult.AirConductLeftMask:
					point.MarkerImage = ImageNameLeftEarAirMask;
					break;

				case AudiogramThresholdResult.AirConductLeftMaskNotHeard:
					point.MarkerImage = ImageNameLeftEarAirMaskNotHeard;
					break;

				case AudiogramThresholdResult.AirConductLeftNotHeard:
					point.MarkerImage = ImageNameLeftEarAirNotHeared;
					break;

				case AudiogramThresholdResult.AirConductRight:
					point.MarkerImage = ImageNameRightEarAirThreshold;
					break;

				case AudiogramThresholdResult.AirConductRightMask:
					point.MarkerImage = ImageNameRightEarAirMask;
					break;

				case AudiogramThresholdResult.AirConductRightMaskNotHeared:
					point.MarkerImage = ImageNameRightEarAirMaskNotHeard;
					break;

				case AudiogramThresholdResult.AirConductRightNotHeard:
					point.MarkerImage = ImageNameRightEarAirNotHeared;
					break;

				case AudiogramThresholdResult.BoneConductForehead:
					point.MarkerImage = ImageNameBoneForehead;
					break;

				case AudiogramThresholdResult.BoneConductForeheadNotHeard:
					point.MarkerImage = ImageNameBoneForeheadNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductLeftForeheadMask:
					point.MarkerImage = ImageNameLeftEarBoneForeheadMask;
					break;

				case AudiogramThresholdResult.BoneConductLeftForeheadMaskNotHeard:
					point.MarkerImage = ImageNameLeftEarBoneForeheadMaskNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductLeftMastoid:
					point.MarkerImage = ImageNameLeftEarBoneThreshold;
					break;

				case AudiogramThresholdResult.BoneConductLeftMastoidMask:
					point.MarkerImage = ImageNameLeftEarBoneMastoidMask;
					break;

				case AudiogramThresholdResult.BoneConductLeftMastoidMaskNotHeard:
					point.MarkerImage = ImageNameLeftEarBoneMastoidMaskNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductLeftMastoidNotHeard:
					point.MarkerImage = ImageNameLeftEarBoneNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductRightForeheadMask:
					point.MarkerImage = ImageNameRightEarBoneForeheadMask;
					break;

				case AudiogramThresholdResult.BoneConductRightForeheadMaskNotHeard:
					point.MarkerImage = ImageNameRightEarBoneForeheadMaskNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductRightMastoid:
					point.MarkerImage = ImageNameRightEarBoneThreshold;
					break;

				case AudiogramThresholdResult.BoneConductRightMastoidMask:
					point.MarkerImage = ImageNameRightEarBoneMastoidMask;
					break;

				case AudiogramThresholdResult.BoneConductRightMastoidMaskNotHeard:
					point.MarkerImage = ImageNameRightEarBoneMastoidMaskNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductRightMastoidNotHeard:
					point.MarkerImage = ImageNameRightEarBoneNotHeard;
					break;

				case AudiogramThresholdResult.NotHeard:
					point.MarkerImage = ImageNameNotHeard;
					break;

				case AudiogramThresholdResult.NotHeardRight:
					point.MarkerImage = ImageNameRightEarNotHeard;
					break;

				case AudiogramThresholdResult.NotHearedLeft:
					point.MarkerImage = ImageNameLeftEarNotHeard;
					break;

				case AudiogramThresholdResult.LoudspeakerLeft:
					point.MarkerImage = ImageNameAudiogramLoudspeakerLeft;
					break;

				case AudiogramThresholdResult.LoudspeakerRight:
					point.MarkerImage = ImageNameAudiogramLoudspeakerRight;
					break;

				case AudiogramThresholdResult.LoudspeakerBoth:
					point.MarkerImage = ImageNameAudiogramLoudspeakerBoth;
					break;

				// All three loudspeaker not-heard codes share the generic not-heard image.
				case AudiogramThresholdResult.LoudspeakerLeftNotHeard:
				case AudiogramThresholdResult.LoudspeakerRightNotHeard:
				case AudiogramThresholdResult.LoudspeakerBothNotHeard:
					point.MarkerImage = ImageNameNotHeard;
					break;

				case AudiogramThresholdResult.BoneConductRightMastoidIso:
					point.MarkerImage = ImageNameRightEarBoneThresholdIso;
					break;

				case AudiogramThresholdResult.BoneConductLeftMastoidIso:
					point.MarkerImage = ImageNameLeftEarBoneThresholdIso;
					break;

				case AudiogramThresholdResult.BoneConductRightMastoidMaskIso:
					point.MarkerImage = ImageNameRightEarBoneMastoidMaskIso;
					break;

				case AudiogramThresholdResult.BoneConductLeftMastoidMaskIso:
					point.MarkerImage = ImageNameLeftEarBoneMastoidMaskIso;
					break;

				case AudiogramThresholdResult.ArrowUpBlack:
					point.MarkerImage = ImageNamepfeilHochSw;
					break;

				case AudiogramThresholdResult.ArrowUpRed:
					point.MarkerImage = ImageNamepfeilHochRot;
					break;

				case AudiogramThresholdResult.ArrowUpBlue:
					point.MarkerImage = ImageNamepfeilHochBlau;
					break;

				case AudiogramThresholdResult.UclRight:
					point.MarkerImage = ImageNameuRt;
					break;

				case AudiogramThresholdResult.UclLeft:
					point.MarkerImage = ImageNameuBl;
					break;

				case AudiogramThresholdResult.UclBoth:
					point.MarkerImage = ImageNameuSw;
					break;

				case AudiogramThresholdResult.BcRMastoidNotHeardIso:
					point.MarkerImage = ImageNameRightEarBoneNotHeardIso;
					break;

				case AudiogramThresholdResult.BcLMastoidNotHeardIso:
					point.MarkerImage = ImageNameLeftEarBoneNotHearedIso;
					break;

				case AudiogramThresholdResult.BcRMastoidMaskNotHeardIso:
					point.MarkerImage = ImageNameRightEarBoneMastoidMaskNotHeardIso;
					break;

				case AudiogramThresholdResult.BcLMastoidMaskNotHeardIso:
					point.MarkerImage = ImageNameLeftEarBoneMastoidMaskNotHeardIso;
					break;
			}

			// The suffix is added after the switch for every code. It resolves only if
			// AddAudiogramImagesToChart registered the "Shaded" variants on this chart.
			if (shaded)
			{
				point.MarkerImage += "Shaded";
			}
		}
		#endregion

		#region private method CreateLineTypeSeries

		/// <summary>
		/// Method CreateLineTypeSeries creates a line series.
		/// </summary>
		/// <param name="startX">the x coordinate of the starting point</param>
		/// <param name="startY">the y coordinate of the starting point</param>
		/// <param name="endX"> the x coordinate of the end point</param>
		/// <param name="endY">the y coordinate of the end point</param>
		/// <param name="color">the color</param>
		private static Series CreateLineTypeSeries(double startX, double startY, double endX, double endY, Color color)
		{
			// This builds a solid two-point line; UpdatePtaChart uses it for the 0 dB reference
			// line.
			var series = new Series
			             {
				             ChartType        = SeriesChartType.Line,
				             Color            = color,
				             BorderWidth      = 2,
				             BorderDashStyle  = ChartDashStyle.Solid
			             };

			series.Points.Add(new DataPoint(startX, startY));
			series.Points.Add(new DataPoint(endX, endY));

			return series;
		}

		#endregion

		#region private class PtaResultTableRow

		/// <summary>
		/// Class PtaResultTableRow maps all the information to display in one row.
		/// </summary>
		private class PtaResultTableRow
		{
			/// <summary>
			/// Every cell value is a preformatted string, so the grid shows exactly the text built
			/// in UpdateAudioResultTable.
			/// </summary>
			public string Frequency { get; set; }

			public string AirConductionValueRight { get; set; }

			public string AirMaskingValueRight { get; set; }

			public string BoneConductionValueRight { get; set; }

			public string BoneMaskingValueRight { get; set; }

			public string UclValueRight { get; set; }

			public string AirConductionValueLeft { get; set; }

			public string AirMaskingValueLeft { get; set; }

			public string BoneConductionValueLeft { get; set; }

			public string BoneMaskingValueLeft { get; set; }
			public string UclValueLeft { get; set; }

			/// <summary>
			/// sets the result of the tone for a specific ear
			/// </summary>
			/// <param name="propertyName">the name of the specific ear</param>
			public string this[string propertyName]
			{
				// The setter looks up a public property by exact, case-sensitive name through
				// reflection. An unknown name, such as one built from an empty channel, gives
				// null, and the value is dropped.
				set
				{
					var propertyInfo = GetType()
						.GetProperty(propertyName);

					propertyInfo?.SetValue(this, value);
				}
			}
		}
		#endregion

		#region public class LockBitmap
		/// <summary>
		/// Class LockBitmap locks the memory for better performance.
		/// </summary>
		public class LockBitmap
		{
			#region private fields

			/// <summary>
			/// _source stays locked between LockBits and UnlockBits. _iptr keeps Scan0 so that
			/// UnlockBits can copy Pixels back to the same memory.
			/// </summary>
			private readonly Bitmap _source;
			private IntPtr _iptr = IntPtr.Zero;

			#endregion

			#region public properties

			/// <summary>
			/// Gets or sets the bitmap data
			/// </summary>
			public BitmapData BitmapData;

			/// <summary>
			/// Gets or sets the pixels
			/// </summary>
			public byte[] Pixels { get; set; }

			/// <summary>
			/// Gets the depth value
			/// </summary>
			public int Depth { get; private set; }

			/// <summary>
			/// Gets the width
			/// </summary>
			public int Width { get; private set; }

			/// <summary>
			/// Gets the height
			/// </summary>
			public int Height { get; private set; }

			#endregion

			#region public constructor

			/// <summary>
			/// Initializes a new instance of the <see cref="LockBitmap"/> class.
			/// </summary>
			/// <param name="source">the source</param>
			public LockBitmap(Bitmap source)
			{
				// The constructor only stores the bitmap. LockBits must run before GetPixel,
				// SetPixel or UnlockBits, which all need Pixels and Depth.
				_source = source;
			}

			#endregion

			#region public methods

			/// <summary>
			/// Locks the bits.
			/// </summary>
			/// <exception cref="ArgumentException">Thrown if value of depth is not allowed</exception>
			public void LockBits()
			{
				try
				{
					// Get width and height of bitmap
					Width  = _source.Width;
					// Width, Height and Depth are assigned before the format check, so they are
					// filled in even when an unsupported format throws.
					Height = _source.Height;

					// get total locked pixels count
					int pixelCount = Width * Height;

					// Create rectangle to lock
					var rect = new Rectangle(0, 0, Width, Height);

					// get source bitmap pixel format Size
					Depth = Image.GetPixelFormatSize(_source.PixelFormat);

					// Check if the bpp (Bits Per Pixel) is 8, 24, or 32
					if (Depth != 8 && Depth != 24 && Depth != 32)
					{
						// Only formats with 1, 3 or 4 bytes per pixel are handled; a 16 bpp or 1
						// bpp image stops here before the bitmap is locked.
						throw new ArgumentException(message: "Only 8, 24 and 32 bpp images are supported.");
					}

					// Lock bitmap and return bitmap data
					BitmapData = _source.LockBits(rect: rect,
					                              flags: ImageLockMode.ReadWrite,
					                              format: _source.PixelFormat);

					// create byte array to copy pixel values
					var step = Depth / 8;
					// The buffer holds Width × Height × bytes per pixel: a 20×20 image at 32 bpp
					// gives 1600 bytes, copied from Scan0 in one block.
					Pixels = new byte[pixelCount * step];
					_iptr  = BitmapData.Scan0;

					// Copy data from pointer to array
					Marshal.Copy(source: _iptr, destination: Pixels, startIndex: 0, length: Pixels.Length);
				}
				catch (Exception)
				{
					throw;
				}
			}

			/// <summary>
			/// Unlock bitmap data
			/// </summary>
			public void UnlockBits()
			{
				// Copying Pixels back before unlocking is what makes SetPixel changes appear in
				// the bitmap.
				try
				{
					// Copy data from byte array to pointer
					Marshal.Copy(source: Pixels, startIndex: 0, destination: _iptr, length: Pixels.Length);

					// Unlock bitmap data
					_source.UnlockBits(BitmapData);
				}
				catch (Exception)
				{
					throw;
				}
			}

			/// <summary>
			/// Gets the pixel.
			/// </summary>
			/// <param name="x">the x coordinate</param>
			/// <param name="y">the y coordinate</param>
			/// <returns>the color instance for the given coordinate</returns>
			/// <exception cref="IndexOutOfRangeException">Thrown if input parameter not in range</exception>
			public Color GetPixel(int x, int y)
			{
				// Color.Empty is returned only for a depth other than 8, 24 or 32.
				var clr = Color.Empty;

				// Get color components count
				var depth = Depth / 8;

				// Get start index of the specified pixel
				var index = (y * Width + x) * depth;

				// The check uses the pixel's start index. With Width 10 and 4 bytes per pixel,
				// pixel (3, 2) starts at (2×10+3)×4 = 92, which is accepted while 92 ≤
				// Pixels.Length − 4.
				if (index > Pixels.Length - depth)
				{
					throw new IndexOutOfRangeException();
				}

				// For 32 bpp get Red, Green, Blue and Alpha
				if (Depth == 32)
				{
					// The bytes are stored blue first: B, G, R, then A for 32 bpp.
					var b = Pixels[index];
					var g = Pixels[index + 1];
					var r = Pixels[index + 2];
					var a = Pixels[index + 3];

					clr = Color.FromArgb(alpha: a, red: r, green: g, blue: b);
				}

				// For 24 bpp Get Red, Green and Blue
				if (Depth == 24)
				{
					var b = Pixels[index];
					var g = Pixels[index + 1];
					var r = Pixels[index + 2];

					clr = Color.FromArgb(red: r, green: g, blue: b);
				}

				// For 8 bpp get color value (Red, Green and Blue values are the same)
				if (Depth == 8)
				{
					var c = Pixels[index];

					// An 8 bpp byte is read as a gray level with full alpha.
					clr = Color.FromArgb(red: c, green: c, blue: c);
				}

				return clr;
			}

			/// <summary>
			/// Sets the color of the given pixel.
			/// </summary>
			/// <param name="x">the x coordinate</param>
			/// <param name="y">the y coordinate</param>
			/// <param name="color">the color</param>
			public void SetPixel(int x, int y, Color color)
			{
				// Get color components count
				var depth = Depth / 8;

				// Get start index of the specified pixel
				var i = (y * Width + x) * depth;

				// This uses the same byte order as GetPixel. For 8 bpp only the blue channel is
				// stored, so a gray color reads back unchanged.
				switch (Depth)
				{
					// For 32 bpp set Red, Green, Blue and Alpha
					case 32:
						Pixels[i]     = color.B;
						Pixels[i + 1] = color.G;
						Pixels[i + 2] = color.R;
						Pixels[i + 3] = color.A;
						break;
					
					// For 24 bpp set Red, Green and Blue
					case 24:
						Pixels[i]     = color.B;
						Pixels[i + 1] = color.G;
						Pixels[i + 2] = color.R;
						break;
					
					// For 8 bpp set color value (Red, Green and Blue values are the same)
					case 8:
						Pixels[i] = color.B;
						break;
				}
			}

			#endregion
		}

		#endregion
		
		#region public method GetResultText

		public static string GetResultText(int result)
		{
			var resultText = string.Empty;
			// The test compares numeric enum values, so it relies on the not-heard codes being
			// contiguous from AirConductRightNotHeard to NotHearedLeft and from
			// LoudspeakerRightNotHeard to LoudspeakerBothNotHeard. Any other value yields an empty
			// string.
			if (result is >= (int)AudiogramThresholdResult.AirConductRightNotHeard and <= (int)AudiogramThresholdResult.NotHearedLeft ||
			    result is >= (int)AudiogramThresholdResult.LoudspeakerRightNotHeard and <= (int)AudiogramThresholdResult.LoudspeakerBothNotHeard)
			{
				resultText = AppResources.PtaViewerHelper_GetResultText_NR;
			}

			return resultText;
		}

		#endregion

		#region private method LightenImage

		/// <summary>
		/// Method LightenImage make the image more visible.
		/// </summary>
		/// <param name="image">the image to lighten</param>
		/// <param name="lightenAmount">factor related to lighting</param>
		private static Image LightenImage(Image image, double lightenAmount)
		{
			// new Bitmap(image) draws a copy, so the source image is left unchanged. Copying the
			// resolution gives the copy the same DPI as the source.
			var clonedImage = new Bitmap(image);
			clonedImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

			var contrastMap = new LockBitmap(clonedImage);
			contrastMap.LockBits();

			// Every pixel is moved toward white by LightenColor, keeping its alpha; with 0.5,
			// black (0, 0, 0) becomes (127, 127, 127).
			for (var y = 0; y < contrastMap.Height; y++)
			{
				for (var x = 0; x < contrastMap.Width; x++)
				{
					var inColor    = contrastMap.GetPixel(x, y);
					var lightColor = LightenColor(inColor, lightenAmount);

					contrastMap.SetPixel(x, y, lightColor);
				}
			}

			// UnlockBits has to run before the bitmap is returned, so that the changed bytes are
			// written back and the bitmap is released.
			contrastMap.UnlockBits();

			return clonedImage;
		}

		#endregion


		#region public method DarkenColor

		public static Color DarkenColor(Color inColor, double lightenAmount)
		{
			// This subtracts 255 × amount from each color channel, floors it at 0 and keeps alpha.
			// With 0.5, (200, 100, 50) becomes (72, 0, 0), because 200 − 127.5 = 72.5 truncates to
			// 72.
			return Color.FromArgb(inColor.A, (int)Math.Max(inColor.R - 255 * lightenAmount, 0), (int)Math.Max(inColor.G - 255 * lightenAmount, 0),
			                      (int)Math.Max(inColor.B - 255 * lightenAmount, 0));
		}
		#endregion

		#region public method LightenColor

		/// <summary>
		/// Method LightenColor make the color more visible.
		/// </summary>
		/// <param name="inColor">the color to make more visible</param>
		/// <param name="lightenAmount">factor related to lighting</param>
		public static Color LightenColor(Color inColor, double lightenAmount)
		{
			// This adds 255 × amount to each channel and caps it at 255, keeping alpha. The double
			// result is truncated, so with 0.5 a channel of 0 becomes 127, not 128; an amount of 1
			// or more turns any color white.
			return Color.FromArgb(inColor.A, (int)Math.Min(inColor.R + 255 * lightenAmount, 255),
			                      (int)Math.Min(inColor.G + 255 * lightenAmount, 255), (int)Math.Min(inColor.B + 255 * lightenAmount, 255));
		}

		#endregion
		
		#region private constants

		/// <summary>
		/// Marks an untested position in the threshold, masking, bone and UCL lists. The grid shows
		/// "-" for it, and the chart drops it through its below -10 check.
		/// </summary>
		private const int NotTestedValue = -99;

		#endregion
		
		#region private fields

		/// <summary>
		/// One font instance is shared by the frequency column and every value column, created once
		/// when the class is first used.
		/// </summary>
		private static readonly Font TableFont = new("Arial", 12);
		#endregion

		#region public constants

		/// <summary>
		/// Each constant is both the NamedImage key registered by AddAudiogramImagesToChart and the
		/// MarkerImage value set by AddMarker. The shaded variants use these names plus "Shaded".
		/// </summary>
		public const string ImageNameLeftEarAirThreshold            = "Left_Ear_Air_Threshold";
		public const string ImageNameLeftEarAirMask                 = "Left_Ear_Air_Mask";
		public const string ImageNameLeftEarAirMaskNotHeard         = "Left_Ear_Air_Mask_Not_Heard";
		public const string ImageNameLeftEarAirNotHeared            = "Left_Ear_Air_Not_Heared";
		public const string ImageNameRightEarAirThreshold           = "Right_Ear_Air_Threshold";
		public const string ImageNameRightEarAirMask                = "Right_Ear_Air_Mask";
		public const string ImageNameRightEarAirMaskNotHeard        = "Right_Ear_Air_Mask_Not_Heard";
		public const string ImageNameRightEarAirNotHeared           = "Right_Ear_Air_Not_Heared";
		public const string ImageNameBoneForehead                   = "Bone_Forehead";
		public const string ImageNameBoneForeheadNotHeard           = "Bone_Forehead_Not_Heard";
		public const string ImageNameLeftEarBoneForeheadMask        = "Left_Ear_Bone_Forehead_Mask";
		public const string ImageNameLeftEarBoneForeheadMaskNotHeard = "Left_Ear_Bone_Forehead_Mask_Not_Heard";
		public const string ImageNameLeftEarBoneThreshold           = "Left_Ear_Bone_Threshold";
		public const string ImageNameLeftEarBoneMastoidMask         = "Left_Ear_Bone_Mastoid_Mask";
		public const string ImageNameLeftEarBoneMastoidMaskNotHeard = "Left_Ear_Bone_Mastoid_Mask_Not_Heard";
		public const string ImageNameLeftEarBoneNotHeard            = "Left_Ear_Bone_Not_Heard";
		public const string ImageNameRightEarBoneForeheadMask        = "Right_Ear_Bone_Forehead_Mask";
		public const string ImageNameRightEarBoneForeheadMaskNotHeard = "Right_Ear_Bone_Forehead_Mask_Not_Heard";
		public const string ImageNameRightEarBoneThreshold           = "Right_Ear_Bone_Threshold";
		public const string ImageNameRightEarBoneMastoidMask         = "Right_Ear_Bone_Mastoid_Mask";
		public const string ImageNameRightEarBoneMastoidMaskNotHeard = "Right_Ear_Bone_Mastoid_Mask_Not_Heard";
		public const string ImageNameRightEarBoneNotHeard            = "Right_Ear_Bone_Not_Heard";
		public const string ImageNameNotHeard                        = "Not_Heard";
		public const string ImageNameRightEarNotHeard                = "Right_Ear_Not_Heard";
		public const string ImageNameLeftEarNotHeard                 = "Left_Ear_Not_Heard";
		public const string ImageNameAudiogramLoudspeakerLeft        = "AudiogramLoudspeakerLeft";
		public const string ImageNameAudiogramLoudspeakerRight       = "AudiogramLoudspeakerRight";
		public const string ImageNameAudiogramLoudspeakerBoth        = "AudiogramLoudspeakerBoth";
		public const string ImageNameRightEarBoneThresholdIso        = "Right_Ear_Bone_Threshold_Iso";
		public const string ImageNameLeftEarBoneThresholdIso         = "Left_Ear_Bone_Threshold_Iso";
		public const string ImageNameRightEarBoneMastoidMaskIso      = "Right_Ear_Bone_Mastoid_Mask_Iso";
		public const string ImageNameLeftEarBoneMastoidMaskIso       = "Left_Ear_Bone_Mastoid_Mask_Iso";
		public const string ImageNamepfeilHochSw                     = "pfeil_hoch_sw";
		public const string ImageNamepfeilHochRot                    = "pfeil_hoch_rot";
		public const string ImageNamepfeilHochBlau                   = "pfeil_hoch_blau";
		public const string ImageNameuRt                             = "u_rt";
		public const string ImageNameuBl                             = "u_bl";
		public const string ImageNameuSw                             = "u_sw";
		public const string ImageNameRightEarBoneNotHeardIso         = "Right_Ear_Bone_Not_Heard_Iso";
		public const string ImageNameLeftEarBoneNotHearedIso         = "Left_Ear_Bone_Not_Heared_Iso";
		public const string ImageNameRightEarBoneMastoidMaskNotHeardIso = "Right_Ear_Bone_Mastoid_Mask_Not_Heard_Iso";
		public const string ImageNameLeftEarBoneMastoidMaskNotHeardIso  = "Left_Ear_Bone_Mastoid_Mask_Not_Heard_Iso";

		#endregion
	}
}
