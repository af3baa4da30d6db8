using System.Windows.Forms.DataVisualization.Charting;
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using System;
using System.Collections.Generic;

namespace QuareVel.TestViewer.Abr.Services.NormArea
{
    /// <summary>Class that injects the <see cref="NormAreaSet"/> into <see cref="UiAbrTrace"/> trace data.</summary>
    public class AbrNormAreaInjectionService
    {
        private readonly AbrChartDataProviderService _abrChartDataProviderService;

        /// <summary>
        /// Maps each norm area slot index to its wave number: slot 0 is wave 1, slot 1 is wave 3
        /// and slot 2 is wave 5.
        /// </summary>
        private readonly List<Tuple<int, int>> _waveNumbers = new List<Tuple<int, int>>
        {
            new Tuple<int, int>(0, 1), new Tuple<int, int>(1, 3), new Tuple<int, int>(2, 5)
        };

        /// <summary>Initializes a new instance of the <see cref="AbrNormAreaInjectionService"/> class.</summary>
        /// <param name="abrChartDataProviderService">
        ///     The <see cref="AbrChartDataProviderService" />.
        /// </param>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="abrChartDataProviderService" /> is <see langword="null" />.
        /// </exception>
        public AbrNormAreaInjectionService(AbrChartDataProviderService abrChartDataProviderService)
        {
            if (abrChartDataProviderService == null)
                throw new ArgumentNullException(nameof(abrChartDataProviderService));

            _abrChartDataProviderService = abrChartDataProviderService;
        }

        /// <summary>Injects norm area sets into <see cref="UiAbrTrace"/> trace data.</summary>
        /// <param name="normAreaSet">The normAreaSets.</param>
        /// <param name="uiAbrTraces"><see cref="UiAbrTrace" /> objects to be updated with normArea data.</param>
        /// <param name="abrQuickTestInformation">The ABR test parameters.</param>
        /// <param name="abrTraceSortOption">The <see cref="AbrTraceSortOption" />.</param>
        /// <param name="isNormAreaSelectedFunc">
        ///     <para>A function called to determine if a specific NAW</para>
        ///     <para>should be selected.</para>
        /// </param>
        public void InjectNormAreaSet(NormAreaSet normAreaSet, IEnumerable<UiAbrTrace> uiAbrTraces, AbrQuickTestInformation abrQuickTestInformation, AbrTraceSortOption abrTraceSortOption, Func<int, bool> isNormAreaSelectedFunc)
        {
            if (uiAbrTraces == null || abrQuickTestInformation == null)
                return;

            // Quick ABR and ECochG tests get no norm areas, so their traces are left untouched.
            if (abrQuickTestInformation.IsQuickAbr() || abrQuickTestInformation.IsECochG())
                return;

            foreach (var uiAbrTrace in uiAbrTraces)
            {
                SetNormAreaForAbrTraceByNormAreaSet(uiAbrTrace, normAreaSet, abrQuickTestInformation, abrTraceSortOption, isNormAreaSelectedFunc);
            }
        }

        /// <summary>Sets norm area for an individual ABR trace using the norm area sets</summary>
        /// <param name="uiAbrTrace">The <see cref="UiAbrTrace" />.</param>
        /// <param name="normAreaSet">The <see cref="NormAreaSet"/>.</param>
        /// <param name="abrQuickTestInformation">The ABR test parameters.</param>
        /// <param name="abrTraceSortOption">The <see cref="AbrTraceSortOption" />.</param>
        /// <param name="isNormAreaSelectedFunc">
        ///     <para>A function called to determine if a specific NAW</para>
        ///     <para>should be selected.</para>
        /// </param>
        private void SetNormAreaForAbrTraceByNormAreaSet(UiAbrTrace uiAbrTrace, NormAreaSet normAreaSet, AbrQuickTestInformation abrQuickTestInformation, AbrTraceSortOption abrTraceSortOption, Func<int, bool> isNormAreaSelectedFunc)
        {
            if (uiAbrTrace == null || abrQuickTestInformation == null)
                return;

            // The customized sort options draw the traces at their saved positions, and the norm
            // area has to follow them there.
            var isChartInvertedOrTraceInverted = abrTraceSortOption == AbrTraceSortOption.CustomizedAbrTraces || abrTraceSortOption == AbrTraceSortOption.CustomizedWeightedAverageTraces;
            // The trace's vertical band runs from this position to the position plus the trace
            // height, so the norm area covers exactly the trace's own area.
            var xPos = _abrChartDataProviderService.GetYPosition(isChartInvertedOrTraceInverted, uiAbrTrace.YPositionSaved, uiAbrTrace.YPositionTemporary, uiAbrTrace.YPositionAutomaticCalculation ?? 0);
            foreach (var waveNumber in _waveNumbers)
            {
                // A series is requested for each wave; when none is returned the slot keeps
                // whatever series it held before.
                _abrChartDataProviderService.CreateNormAreaSeries(normAreaSet, uiAbrTrace.StimulusLevel, waveNumber.Item2, xPos, xPos + uiAbrTrace.TraceHeight, abrQuickTestInformation.InterStimulusInterval, out var series, abrQuickTestInformation.IsRateModeEnabled(), abrQuickTestInformation.RateModeLevel);

                var isNormSelected = true;
                // Only waves 1, 3 and 5 depend on the selection function and on whether the trace
                // is visible; any other wave number would stay enabled.
                switch (waveNumber.Item2)
                {
                    case 1:
                    case 3:
                    case 5:
                        isNormSelected = isNormAreaSelectedFunc.Invoke(waveNumber.Item2) && uiAbrTrace.IsVisible;
                        uiAbrTrace.SetNormAreaVisible(waveNumber.Item2, isNormSelected);
                        break;
                }

                if (series != null)
                {
                    // Series are disabled rather than left out, so hidden norm areas keep their
                    // slot and can be switched on again.
                    series.Enabled = isNormSelected;
                    uiAbrTrace.NormAreaSeries[waveNumber.Item1] = series;
                }
            }
        }
    }
}
