/*
 * Produces display text for the result of a test. GetCommonName maps the detailed result code to a
 * coarse audiology result and has it localized by a text service. The text service is chosen once,
 * in the constructor, from the tracking system configuration id and kept for the lifetime of the
 * instance. GetDetailName looks up a resource name for the detailed code and reads it from the
 * model resources, falling back to the Unclear text. Both methods return an empty string when the
 * input is not Jalrovex test information.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement
{
    /// <summary>
    /// Supplies both the general and the detailed result text for Jalrovex test information.
    /// </summary>
    internal class AsagTestDetailResultTextProviderService : IProvideTestDetailResultTextService
    {
        /// <summary>
        /// Unclear shows the Diagnostic result text. Codes missing from this table fall back to the
        /// Unclear text in GetDetailName.
        /// </summary>
        private readonly Dictionary<JalrovexTestResultDetail, string> _detailTestResultResourceNames = new Dictionary<JalrovexTestResultDetail, string>()
        {
            { JalrovexTestResultDetail.Pass, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Pass) },
            { JalrovexTestResultDetail.Referred, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Referred) },
            { JalrovexTestResultDetail.Unclear, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Diagnostic) },
            { JalrovexTestResultDetail.ProbeError, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ProbeError) },
            { JalrovexTestResultDetail.Abort, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Abort) },
            { JalrovexTestResultDetail.CalibrationAbort, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationAbort) },
            { JalrovexTestResultDetail.CalibrationError, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationError) },
            { JalrovexTestResultDetail.CalibrationTimeout, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationTimeout) },
            { JalrovexTestResultDetail.CalibrationLeaky, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationLeaky) },
            { JalrovexTestResultDetail.CalibrationNoisy, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationNoisy) },
            { JalrovexTestResultDetail.ElectrodeLoose, nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ElectrodeLoose) },
        };

        /// <summary>
        /// Maps a detailed result code onto the coarse audiology result used by GetCommonName.
        /// </summary>
        private readonly IConvertAsagTestResultService _asagTestDetailResultConverterService;
        /// <summary>
        /// Resolved in the constructor for the tracking system configuration loaded at that time.
        /// Later configuration changes do not reach an existing instance.
        /// </summary>
        private readonly IProvideAudiologyTestResultTextService _audiologyTestResultTextService;
        /// <summary>
        /// Every detail text, including the fallback, is read from this resource manager.
        /// </summary>
        private readonly ResourceManager _testDetailResultNameResourceManager;

        /// <summary>
        /// Loads the configuration and resolves the text service at construction. Any failure in
        /// either step therefore surfaces when the instance is created, not on first use.
        /// </summary>
        public AsagTestDetailResultTextProviderService(ITypeResolverService typeResolverService,
                                                       IConvertAsagTestResultService asagTestDetailResultConverterService,
                                                       ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            // Null is rejected here because both text methods depend on the converter.
            _asagTestDetailResultConverterService = asagTestDetailResultConverterService ?? throw new ArgumentNullException(nameof(asagTestDetailResultConverterService));

            // The configuration is read once here, and its id selects the result text service in
            // the next step.
            var trackingSystemConfigurationId = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;
            _audiologyTestResultTextService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(trackingSystemConfigurationId);
            // Throws if the resources are unavailable, so GetDetailName never runs without a
            // resource manager.
            _testDetailResultNameResourceManager = ModelResources.ResourceManager ?? throw new InvalidOperationException("ResourceManager to provide test detail result texts is not available.");
        }

        // general
        public string GetCommonName(ITestInformation testDetailInformation,
                                    CultureInfo cultureInfo = null)
        {
            // get test result
            if (!(testDetailInformation is IJalrovexTestInformation tInfo) ||
                !tInfo.TestResult.HasValue)
            {
                // Other test-information types and tests without a result get an empty string, not
                // a placeholder text.
                return string.Empty;
            }

            // convert result to audiology test result
            var audiologyTestResult = _asagTestDetailResultConverterService.Convert(tInfo.TestResult.Value);

            // A CalibrationNoisy result, for example, converts to Incomplete, and the text service
            // localizes that value. A null culture is passed through unchanged to the text
            // service.
            return _audiologyTestResultTextService.Get(audiologyTestResult,
                                                       cultureInfo);
        }

        /// <summary>
        /// Unlike GetCommonName, a missing result does not give an empty string here. It gives the
        /// Unclear fallback text.
        /// </summary>
        public string GetDetailName(ITestInformation testDetailInformation,
                                    CultureInfo cultureInfo = null)
        {
            // check if test result is available
            if (!(testDetailInformation is IJalrovexTestInformation tInfo))
            {
                // Empty only for input that is not Jalrovex test information.
                return string.Empty;
            }

            // Set by TryGetValue in the condition below.
            string resourceName;

            // Codes missing from the table, such as ProtocolError, fall back to the Unclear text,
            // and so does a missing result. Unclear itself is in the table but shows the
            // Diagnostic text. With a null culture, ResourceManager uses the current UI culture.
            if (tInfo.TestResult.HasValue && _detailTestResultResourceNames.TryGetValue(tInfo.TestResult.Value, out resourceName) && (!string.IsNullOrWhiteSpace(resourceName)))
            {
                // get resource name from resource manager
                return _testDetailResultNameResourceManager.GetString(resourceName, cultureInfo);
            }

            // get default 
            return _testDetailResultNameResourceManager.GetString(nameof(ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear), cultureInfo); ;
        }
    }
}
