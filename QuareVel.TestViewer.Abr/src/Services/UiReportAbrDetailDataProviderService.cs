/*
 * Builds the display data for the detail section of an ABR test report from the test parameters
 * and, for ECochG tests only, from the marker amplitudes of one trace. Stimulus type and polarity
 * are resolved to text through the static resource service, and the options value through the
 * options text service. Most fields whose source value is missing or cannot be resolved fall back
 * to the shared not-available text. Both services are supplied once through the constructor and
 * only read afterwards, and each call to Get builds a new result object.
 */
using QuareVel.AudiologyTestManagement.Extensions.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.Extensions;
using QuareVel.Infrastructure.Annotations;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TestViewer.Abr.Contracts.Services;
using QuareVel.TestViewer.Abr.Helper;
using QuareVel.TestViewer.Abr.Model;
using QuareVel.TestViewer.Abr.Viewer.UiData;
using System;
using System.Collections.Generic;
using System.Text;

namespace QuareVel.TestViewer.Abr.Services
{
    /// <summary>Service used to Get the data for the <see cref="UiReportAbrDetailData"/> object for the ABR test viewer.</summary>
    /// <remarks>
    ///     <list type="table">
    ///         <listheader>
    ///             <term>Date</term>
    ///             <description>Description</description>
    ///         </listheader>
    ///         <item>
    ///             <term>2019-06-17</term>
    ///             <description>File created.</description>
    ///         </item>
    ///     </list>
    /// </remarks>
    public class UiReportAbrDetailDataProviderService : IProvideUiReportAbrDetailDataService
    {
        #region variables

        /// <summary>
        /// Both services are read only by Get, to turn stored codes into display text.
        /// </summary>
        private readonly IProvideStaticResourcesService _staticResourceService;
        private readonly IProvideAbrOptionsTextService _abrOptionsTextService;

        #endregion variables

        #region constructors

        /// <summary>Initializes a new instance of the <see cref="UiReportAbrDetailDataProviderService"/> class.</summary>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="staticResourceService"/> is <see langword="null" />.
        ///     <para>- or -</para>
        ///     <paramref name="abrOptionsTextService"/> is <see langword="null" />.
        /// </exception>
        /// <remarks>
        ///     <list type="table">
        ///         <listheader>
        ///             <term>Date</term>
        ///             <description>Description</description>
        ///         </listheader>
        ///         <item>
        ///             <term>2019-06-17</term>
        ///             <description>File created.</description>
        ///         </item>
        ///     </list>
        /// </remarks>
        public UiReportAbrDetailDataProviderService
        (
            [NotNull] IProvideStaticResourcesService staticResourceService,
            [NotNull] IProvideAbrOptionsTextService abrOptionsTextService
        )
        {
            // These guards let Get call both services without further null checks.
            if (staticResourceService == null) throw new ArgumentNullException(nameof(staticResourceService));
            if (abrOptionsTextService == null) throw new ArgumentNullException(nameof(abrOptionsTextService));

            _staticResourceService = staticResourceService;
            _abrOptionsTextService = abrOptionsTextService;
        }

        #endregion constructors

        #region methods

        /// <summary>Get the data for the <see cref="UiReportAbrDetailData" /> object for the ABR test viewer.</summary>
        /// <param name="abrTestInformation">An <see cref="AbrQuickTestInformation" /> object for the requested data.</param>
        /// <param name="uiAbrTraces">The ui ABR traces.</param>
        /// <returns>The <see cref="UiReportAbrDetailData" /> object.</returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="abrTestInformation" /> is <see langword="null" />.
        /// </exception>
        /// <remarks>
        ///     <list type="table">
        ///         <listheader>
        ///             <term>Date</term>
        ///             <description>Description</description>
        ///         </listheader>
        ///         <item>
        ///             <term>2019-06-17</term>
        ///             <description>File created.</description>
        ///         </item>
        ///     </list>
        /// </remarks>
        public UiReportAbrDetailData Get(AbrQuickTestInformation abrTestInformation, Dictionary<int, UiAbrTrace> uiAbrTraces)
        {
            // uiAbrTraces is not checked here because it is read only in the ECochG branch further
            // down.
            if (abrTestInformation == null) throw new ArgumentNullException(nameof(abrTestInformation));

            // The not-available text is fetched once and reused as the fallback for every field
            // below that can lack a value.
            var notAvailableString = AbrViewerResources.AbrQuickInformationViewer_NotAvailableText;
            var abrTestDetailData = new UiReportAbrDetailData();
            if (abrTestInformation.StimulusType != null)
            {
                // A stimulus type that is set but has no resource entry also gets the
                // not-available text, so the field is never left unset.
                if (_staticResourceService.TryGet<AbrStimulusType>(abrTestInformation.StimulusType, out var stimulusTypeText))
                {
                    abrTestDetailData.StimulusType = stimulusTypeText;
                }
                else
                {
                    abrTestDetailData.StimulusType = notAvailableString;
                }
            }
            else
            {
                abrTestDetailData.StimulusType = notAvailableString;
            }

            if (abrTestInformation.StimulusPolarity != null)
            {
                // Polarity follows the same two-step fallback as the stimulus type: not-available
                // text when the value is null or has no resource entry.
                if (_staticResourceService.TryGet<AbrStimulusPolarity>(abrTestInformation.StimulusPolarity, out var stimulusPolarityText))
                {
                    abrTestDetailData.StimulusPolarity = stimulusPolarityText;
                }
                else
                {
                    abrTestDetailData.StimulusPolarity = notAvailableString;
                }
            }
            else
            {
                abrTestDetailData.StimulusPolarity = notAvailableString;
            }

            // In rate mode the interval field shows a level formatted with the dB nHL resource;
            // otherwise it shows the inter-stimulus value with one decimal, so 21.1 gives "21.1
            // Hz" and 45 gives "45.0 Hz".
            if (abrTestInformation.IsRateModeEnabled())
            {
                abrTestDetailData.StimulusRateType = AbrViewerResources.Common_Level;
                abrTestDetailData.StimulusIntervall = abrTestInformation.RateModeLevel != null ? string.Format(AbrViewerResources.AbrQuickViewer_DbValueNhl, abrTestInformation.RateModeLevel) : notAvailableString;
            }
            else
            {
                abrTestDetailData.StimulusRateType = AbrViewerResources.Common_Rate;
                var interStimuluslevel = abrTestInformation.GetInterStimulusLevel();
                abrTestDetailData.StimulusIntervall = interStimuluslevel != null ? $"{interStimuluslevel:N1} Hz" : notAvailableString;
            }

            // For Quick ABR tests the option and average fields are still filled, but the Has
            // flags mark them as not to be shown.
            abrTestDetailData.HasStimulusOptions = abrTestInformation.IsQuickAbr() == false;
            // The options value is converted to an int before the lookup, because the options text
            // service takes an int.
            abrTestDetailData.StimulusOptions = abrTestInformation.Options != null ? _abrOptionsTextService.Get(Convert.ToInt32(abrTestInformation.Options)) : notAvailableString;

            abrTestDetailData.HasAverages = abrTestInformation.IsQuickAbr() == false;
            // The N0 format drops decimals and adds culture group separators, so 2000 frames can
            // read as "2,000".
            abrTestDetailData.Averages = abrTestInformation.MaxFramesPerTrace != null ? $"{abrTestInformation.MaxFramesPerTrace:N0}" : notAvailableString;

            // The low cut is one of two fixed resources, chosen by the 30 Hz high-pass flag, while
            // the high cut is always the literal "2 kHz".
            abrTestDetailData.LoCut = abrTestInformation.IsHighPassFilter30HzOn() ? AbrViewerResources.AbrHighPassFilter30Hz : AbrViewerResources.AbrHighPassFilter80Hz;
            abrTestDetailData.HiCut = "2 kHz";
            // The AC filter shows as off only for eABR tests and as on for all others.
            abrTestDetailData.AcFilter = abrTestInformation.IsEAbr() ? AbrViewerResources.AbrTestSettings_AcFilterOff : AbrViewerResources.AbrTestSettings_AcFilterOn;
            // The reject threshold is shown only when it is set and at most 100, so 25 gives "25"
            // followed by the micro-volt abbreviation, while null or 150 gives "--".
            abrTestDetailData.Artefact = abrTestInformation.RejectThreshold != null && abrTestInformation.RejectThreshold <= 100 ? $"{abrTestInformation.RejectThreshold} {AbrViewerResources.TestViewer__MicroVoltAbrevation}" : "--";

            // For ECochG tests the extra text comes from the trace stored under key 2 only, and
            // other keys are not read.
            if (abrTestInformation.IsECochG())
            {
                var stringBuilder = new StringBuilder();

                if (uiAbrTraces.TryGetValue(2, out var trace2) && trace2 != null)
                {
                    var apMarkerAmplitude = trace2.EcochgApMarkerAmplitude;
                    var spMarkerAmplitude = trace2.EcochgSpMarkerAmplitude;

                    // The SP, AP and combined SP/AP texts are appended in that order, each only
                    // when it is not blank, and each goes through AppendWithPrefix with a space.
                    var spMarkerText = AbrQuickTestHelper.SpMarkerText(spMarkerAmplitude);
                    if (!string.IsNullOrWhiteSpace(spMarkerText))
                    {
                        stringBuilder.AppendWithPrefix(" ", spMarkerText);
                    }

                    var apMarkerText = AbrQuickTestHelper.ApMarkerText(apMarkerAmplitude);
                    if (!string.IsNullOrWhiteSpace(apMarkerText))
                    {
                        stringBuilder.AppendWithPrefix(" ", apMarkerText);
                    }

                    var spApMarkerText = AbrQuickTestHelper.SpApMarkerText(spMarkerAmplitude, apMarkerAmplitude);
                    if (!string.IsNullOrWhiteSpace(spApMarkerText))
                    {
                        stringBuilder.AppendWithPrefix(" ", spApMarkerText);
                    }
                }

                // If trace 2 is missing or null, or all three texts are blank, the builder stays
                // empty, so HasAdditinalTestData keeps its default and AdditionalTestData is not
                // assigned.
                var additionalData = stringBuilder.ToString();
                if (!string.IsNullOrEmpty(additionalData))
                {
                    abrTestDetailData.HasAdditinalTestData = true;
                    abrTestDetailData.AdditionalTestData = additionalData;
                }
            }

            return abrTestDetailData;
        }

        #endregion methods
    }
}
