/*
 * Draws one ABR test onto a Windows Forms chart. Plot first adds the named images, then builds UI
 * traces and their weighted averages from the test, and picks norm areas when the test qualifies.
 * It then lets the chart data service inject the traces for the chosen sort option, which may
 * widen the X bounds. With the final bounds it sets up the chart area and axis, adds series,
 * scaling series and a sort icon. The six helper services are set once by the constructor. The
 * call order matters: images come before the icon that names them, and traces come before the axis
 * that uses their bounds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.Infrastructure.Annotations;
using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Services.NormArea;
using QuareVel.TestViewer.Abr.Viewer.UiData;


namespace QuareVel.TestViewer.Abr.Services
{
    /// <summary>
    /// Keeps no per-chart state; each result of Plot goes into the chart passed in or back through
    /// its out parameters.
    /// </summary>
    public class AbrDiagramPlotService
    {
        #region Members

        private readonly AbrChartDataProviderService _abrChartDataProviderService;
        private readonly UiAbrTraceDataCreationService _uiAbrTraceDataCreationService;
        private readonly AbrChartConfigurationService _abrChartConfigurationService;
        /// <summary>
        /// Typed as the interface, though the constructor fills it only from a
        /// StandardNormAreasProviderService.
        /// </summary>
        private readonly IProvideAbrNormAreaService _normAreaProviderService;
        private readonly AbrNormAreaInjectionService _normAreaInjectionService;
        private readonly AbrChartImageProviderService _abrChartImageProviderService;

        #endregion


        public AbrDiagramPlotService(
            [NotNull] AbrChartDataProviderService abrChartDataProviderService,
            [NotNull] UiAbrTraceDataCreationService uiAbrTraceDataCreationService,
            [NotNull] AbrChartConfigurationService abrChartConfigurationService,
            [NotNull] StandardNormAreasProviderService standardNormAreasProviderService,
            [NotNull] AbrNormAreaInjectionService normAreaInjectionService,
            [NotNull] AbrChartImageProviderService abrChartImageProviderService)
        {
            // Arguments are checked in parameter order, so the ArgumentNullException names the
            // first null one.
            if (abrChartDataProviderService == null)
            {
                throw new ArgumentNullException(nameof(abrChartDataProviderService));
            }

            if (uiAbrTraceDataCreationService == null)
            {
                throw new ArgumentNullException(nameof(uiAbrTraceDataCreationService));
            }

            if (abrChartConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(abrChartConfigurationService));
            }

            if (standardNormAreasProviderService == null)
            {
                throw new ArgumentNullException(nameof(standardNormAreasProviderService));
            }

            if (normAreaInjectionService == null)
            {
                throw new ArgumentNullException(nameof(normAreaInjectionService));
            }

            if (abrChartImageProviderService == null)
            {
                throw new ArgumentNullException(nameof(abrChartImageProviderService));
            }

            _abrChartDataProviderService = abrChartDataProviderService;
            _uiAbrTraceDataCreationService = uiAbrTraceDataCreationService;
            _abrChartConfigurationService = abrChartConfigurationService;
            _normAreaProviderService = standardNormAreasProviderService;
            _normAreaInjectionService = normAreaInjectionService;
            _abrChartImageProviderService = abrChartImageProviderService;
        }

        /// <summary>
        /// Both out values are null when testDetail or viewerSettings is null; then nothing is
        /// drawn.
        /// </summary>
        public void Plot(
            Chart chart,
            AbrQuickTestInformation testDetail,
            AbrQuickJewettMarker latestJewettMarker,
            AbrViewerSettings viewerSettings,
            out Dictionary<int, UiAbrTrace> uiAbrTraces,
            out NormAreaSet normAreaSet)
        {
            // Out parameters are set before the early return because C# requires every path to
            // assign them.
            uiAbrTraces = null;
            normAreaSet = null;

            if (testDetail == null || viewerSettings == null)
            {
                return;
            }

            // Images must be on the chart before the annotations and markers that use them by
            // name.
            _abrChartImageProviderService.AddResourceImages(chart);

            // The stored int is cast to the enum; a value matching no case below injects no traces
            // but still sets up the axis and gets the time icon.
            var traceSortOption = (AbrTraceSortOption)viewerSettings.AbrTraceSortOption;
            // Without a saved setting the scaling factor is 300.
            var scalingFactor = viewerSettings.ScalingFactor ?? 300;
            // The next line reads uiAbrTraces without a null check, so Create is expected to
            // return a dictionary.
            uiAbrTraces = _uiAbrTraceDataCreationService.Create(testDetail, latestJewettMarker, viewerSettings.AbrTraceLabels, viewerSettings.AbrTraceStyles);
            // Null when there are no traces; the weighted average then gets a length of 0.
            var longestTrace = uiAbrTraces.Select(ut => ut.Value?.AbrTraceRawData?.Length).Max();
            // Weighted averages are built for every sort option, because AddChartSeries receives
            // them alongside the raw traces. For example, traces of 256 and 300 samples give a
            // length of 300.
            var weightedAverageTraces = _uiAbrTraceDataCreationService.CreateWeightedAverageAbrTraceData(testDetail, uiAbrTraces?.Values, longestTrace ?? 0, true);

            // The merge options draw weighted averages, so the norm areas below are placed against
            // those traces and not the raw ones.
            var list = traceSortOption == AbrTraceSortOption.WeightedAverage || traceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces
                           ? weightedAverageTraces?.Values
                           : uiAbrTraces?.Values;

            // Norm areas need a stimulus type and at least one transducer, and are not used for
            // QuickAbr or ECochG.
            if (testDetail.StimulusType != null && (testDetail.TransducerTypeList?.Any() ?? false) &&
                !testDetail.IsQuickAbr() && !testDetail.IsECochG())
            {
                //NOTE: Norm area preparation (standard areas).
                normAreaSet = _normAreaProviderService.GetTestDefinedNormAreaOrDefault(testDetail);
            }


            // The inject calls get maxY by value, so only minX and maxX can change before the axis
            // is set up.
            var ticksY = 0;
            var maxY = 100;
            // Starting bounds; the inject calls may widen them through ref, so the axis set up
            // below fits every drawn trace.
            var minX = -24;
            var maxX = 256;


            //NOTE: Inject the ore formated AbrTraces
            switch (traceSortOption)
            {
                // Each case passes the same X bounds by ref, so only the branch taken can widen
                // them.
                case AbrTraceSortOption.Chronologically:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedChronologically(testDetail, uiAbrTraces, scalingFactor, false, maxY, ref minX, ref maxX);
                    break;

                case AbrTraceSortOption.ByStimulusLevel:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(testDetail, uiAbrTraces, false /* isMergedTraces */, scalingFactor, false, maxY, ref minX, ref maxX);
                    break;

                case AbrTraceSortOption.Overlapped:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOverlappedAndOrderedByStimulusLevel(testDetail, uiAbrTraces, scalingFactor, false, maxY, ref minX, ref maxX);
                    break;

                case AbrTraceSortOption.WeightedAverage:
                    _abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(testDetail, weightedAverageTraces, false, scalingFactor, maxY, ref minX, ref maxX);
                    break;

                // Uses the same method as ByStimulusLevel; only the third argument differs, true
                // here and false there.
                case AbrTraceSortOption.CustomizedAbrTraces:
                    _abrChartDataProviderService.InjectAbrTraceSeriesOrderedByStimulusLevel(testDetail, uiAbrTraces, true, scalingFactor, false, maxY, ref minX, ref maxX);
                    break;

                // Differs from WeightedAverage only by passing true instead of false as the third
                // argument.
                case AbrTraceSortOption.CustomizedWeightedAverageTraces:
                    _abrChartDataProviderService.InjectAbrWeightedTraceSeriesByStimulusLevel(testDetail, weightedAverageTraces, true, scalingFactor, maxY, ref minX, ref maxX);
                    break;
            }

            // Widens the left edge by two more units after all traces have adjusted minX.
            minX -= 2;  //NOTE: Offset

            // Runs after the traces are injected. The normAreaSet passed may be null when the
            // checks above failed. The lambda lets the viewer settings decide, wave by wave, which
            // norm areas are wanted.
            _normAreaInjectionService.InjectNormAreaSet(normAreaSet, list, testDetail, (AbrTraceSortOption)viewerSettings.AbrTraceSortOption, abrWaveNumber => viewerSettings.IsNormAreaWaveSelected(abrWaveNumber));

            // InitializeChart returns the area that ConfigureAxis then sizes; with unchanged
            // bounds the X range runs from -26 to 256.
            var chartArea = _abrChartConfigurationService.InitializeChart(chart);
            _abrChartConfigurationService.ConfigureAxis(chartArea, testDetail, minX, maxX, ticksY, maxY);
            // Runs after the chart area and axis are set up, so the series go onto the prepared
            // chart.
            _abrChartConfigurationService.AddChartSeries(chart, viewerSettings, uiAbrTraces, weightedAverageTraces);

            // Placed just inside the right edge of the axis.
            var scalingSeries = _abrChartDataProviderService.CreateScalingSeries(maxX - 1, scalingFactor);

            // Guards against a null or empty result, and null entries are skipped rather than
            // added to the chart.
            if (scalingSeries != null && scalingSeries.Any())
            {
                foreach (var series in scalingSeries)
                {
                    if (series != null)
                    {
                        chart.Series.Add(series);
                    }
                }
            }

            // QuickAbr and ECochG charts get no sort icon, matching the norm area rule above.
            if (!testDetail.IsQuickAbr() && !testDetail.IsECochG())
            {
                // Without an anchor, annotation X and Y are relative chart coordinates, so 0 and 0
                // put the icon at the chart's top-left corner.
                var sortOptionIcon = new ImageAnnotation()
                                     {
                                         X = 0,
                                         Y = 0
                                     };

                // Raw setting values map to icons: 1 intensity, 2 merge, 3 average, 100 and 101
                // the user icon, and all others the time icon. The names must match images added
                // by AddResourceImages.
                switch (viewerSettings.AbrTraceSortOption)
                {
                    case (int)AbrTraceSortOption.ByStimulusLevel:
                        sortOptionIcon.Image = "sort_by_intensity_icon_alpha_transparanet_20px_";
                        break;

                    case (int)AbrTraceSortOption.Overlapped:
                        sortOptionIcon.Image = "sort_merge_icon_alpha_22px";
                        break;

                    case (int)AbrTraceSortOption.WeightedAverage:
                        sortOptionIcon.Image = "sort_average_icon_alpha_22px";
                        break;

                    case (int)AbrTraceSortOption.CustomizedAbrTraces:
                    case (int)AbrTraceSortOption.CustomizedWeightedAverageTraces:
                        sortOptionIcon.Image = "gender_neutral_user_filled_22";
                        break;

                    default:
                        sortOptionIcon.Image = "sort_by_time_icon_alpha_22px";
                        break;
                }

                chart.Annotations.Add(sortOptionIcon);
            }
        }
    }
}
