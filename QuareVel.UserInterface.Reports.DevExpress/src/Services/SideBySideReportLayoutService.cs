/*
 * Fills one header control of a side-by-side report for a single audiology test. The header text
 * is built from the localized test name, the test time stamp, an optional result text and an
 * optional transducer name. The border color follows the ear side, and the drawn border sides
 * follow which ears have results. The test name and result text services are chosen once in the
 * constructor from the tracking system configuration id. The common system configuration, which
 * supplies the language, is loaded lazily when the first header is built.
 */
using System;
using System.Drawing;
using System.Globalization;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Reports.DevExpress.Contracts.Services;
using Constants = QuareVel.UserInterface.Reports.DevExpress.Model.Constants;

namespace QuareVel.UserInterface.Reports.DevExpress.Services
{
    using TransducerManagement;
    using AudiologyTestManagement.Contracts.Model;

    /// <inheritdoc />
    internal class SideBySideReportLayoutService : IProvideSideBySideReportLayoutService
    {
        private readonly IProvideTransducerInformationService _transducerInformationService;
        private readonly IProvideAudiologyTestResultService _audiologyTestResultProviderService;
        private readonly IProvideAudiologyTestNameService _audiologyTestNameService;
        private readonly IProvideAudiologyTestResultTextService _testResultTextService;
        private readonly Lazy<CommonSystemConfiguration> _lazyCommonSystemConfiguration;

        /// <summary>
        /// Initializes a new instance of the <see cref="SideBySideReportLayoutService"/> class.
        /// </summary>
        public SideBySideReportLayoutService(
            ITypeResolverService typeResolverService,
            IProvideTransducerInformationService transducerInformationService,
            IProvideAudiologyTestResultService audiologyTestResultProviderService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
            ILoadConfigurationService<TrackingManagement.Model.TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            _transducerInformationService = transducerInformationService ?? throw new ArgumentNullException(nameof(transducerInformationService));
            _audiologyTestResultProviderService = audiologyTestResultProviderService ?? throw new ArgumentNullException(nameof(audiologyTestResultProviderService));

            // Loaded lazily, so the system language is read only when a header is first built and
            // then reused for this instance.
            _lazyCommonSystemConfiguration = new Lazy<CommonSystemConfiguration>(loadCommonSystemConfigurationService.Load);

            // The tracking configuration is loaded eagerly here. When it has no id, the factory
            // default signature is used to choose the services.
            Guid trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings;
            // Both text services are resolved once for that id and kept for the lifetime of this
            // instance.
            _audiologyTestNameService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(trackingSystemConfigurationId);
            _testResultTextService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(trackingSystemConfigurationId);
        }

        /// <inheritdoc />
        public void ApplyHeaderBoxLayout(XRControl headerControl, AudiologyTestInformation audiologyTestInformation, ITestInformation testInformation)
        {
            bool isLeftEarTestResultAvailable = _audiologyTestResultProviderService.IsLeftEarTestResultAvailable(audiologyTestInformation);
            bool isRightEarTestResultAvailable = _audiologyTestResultProviderService.IsRightEarTestResultAvailable(audiologyTestInformation);

            AudiologyTestResult? audiologyTestResult = null;
            // When both ears have results, the left ear result drives the header text. The right
            // ear result is used only when the left one is missing, and with neither the result
            // stays null.
            if (isLeftEarTestResultAvailable)
            {
                audiologyTestResult = _audiologyTestResultProviderService.GetLeftEarAudiologyTestResult(audiologyTestInformation);
            }
            else if (isRightEarTestResultAvailable)
            {
                audiologyTestResult = _audiologyTestResultProviderService.GetRightEarAudiologyTestResult(audiologyTestInformation);
            }

            // Result text is requested only when there is a result; otherwise it is null.
            var testResultText = audiologyTestResult.HasValue ? _testResultTextService.Get(audiologyTestResult.Value) : null;

            // The test name is localized into the configured system language, built as a
            // CultureInfo from its name, not into the current thread culture.
            var testName = _audiologyTestNameService.Get(audiologyTestInformation, new CultureInfo(_lazyCommonSystemConfiguration.Value.SystemLanguage));

            var testTimestamp = testInformation.TestTimeStamp;
            var transducerName = _transducerInformationService.Get(testInformation);
            string headerText = null;
            // A null result, meaning no ear has a result, matches no case and takes the default
            // branch.
            switch (audiologyTestResult)
            {
                // Refer and FurtherReferral use the extended format, which includes the result
                // text. If that text is null or empty, headerText stays null and the header is
                // left without text.
                case AudiologyTestResult.Refer:
                case AudiologyTestResult.FurtherReferral:
                    {
                        if (!string.IsNullOrEmpty(testResultText))
                        {
                            if (!string.IsNullOrEmpty(transducerName))
                            {
                                headerText = string.Format(AppResources.Reporting_SideBySide_ExtendedHeaderWithTransducerName, testName, testTimestamp, testResultText, transducerName);
                            }
                            else
                            {
                                headerText = string.Format(AppResources.Reporting_SideBySide_ExtendedHeader, testName, testTimestamp, testResultText);
                            }
                        }
                        break;
                    }
                // Every other result, and no result at all, uses the short format with name and
                // time stamp, plus the transducer name when one exists.
                default:
                    {
                        if (!string.IsNullOrEmpty(transducerName))
                        {
                            headerText = string.Format(AppResources.Reporting_SideBySide_Header_With_Transducer_Name, testName, testTimestamp, transducerName);
                        }
                        else
                        {
                            headerText = string.Format(AppResources.Reporting_SideBySide_Header, testName, testTimestamp);
                        }

                        break;
                    }
            }

            // The text is assigned even when null, which replaces any text set in the designer.
            headerControl.Text = headerText;

            // The color comes from the test's ETestObject, not from the availability flags
            // computed above.
            var earSideColor = GetEarSideColor(audiologyTestInformation.ETestObject);
            headerControl.BorderColor = earSideColor;

            // With results for exactly one ear, only the top and bottom borders are drawn; with
            // both or neither, all four are drawn. For example, left available and right missing
            // gives Top | Bottom.
            if ((isLeftEarTestResultAvailable && !isRightEarTestResultAvailable) ||
                (!isLeftEarTestResultAvailable && isRightEarTestResultAvailable))
            {
                headerControl.Borders = BorderSide.Top | BorderSide.Bottom;
            }
            else
            {
                headerControl.Borders = BorderSide.All;
            }

            headerControl.BorderWidth = 2;
            // Color.Empty removes any background color set in the designer.
            headerControl.BackColor = Color.Empty;
            headerControl.TextAlignment = TextAlignment.MiddleCenter;
        }

        /// <summary>
        /// Get the color for the indicated ear side.
        /// </summary>
        /// <param name="ear">the side of the ear.</param>
        /// <returns>The color for the indicated ear side.</returns>
        private Color GetEarSideColor(TestObject? ear)
        {
            // A null or any other test object value falls through to black.
            if (ear == TestObject.LeftEar)
            {
                return Color.Blue;
            }

            if (ear == TestObject.RightEar)
            {
                return Color.Red;
            }

            return Color.Black;
        }
    }
}
