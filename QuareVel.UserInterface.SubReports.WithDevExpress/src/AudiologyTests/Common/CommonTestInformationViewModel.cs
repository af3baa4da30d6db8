using System;
using System.Collections.Generic;
using System.Linq;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.TrackingManagement.Model;
using QuareVel.TransducerManagement;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.Common
{
    /// <summary>
    /// Builds the summary data for the report: test name, ear, instrument, transducer, date, result
    /// texts and user. TestData is only replaced through Initialize.
    /// </summary>
    public class CommonTestInformationViewModel : ObservableEntity, IViewModel
    {
        #region Fields

        /// <summary>
        /// The type resolver service instance.
        /// </summary>
        private readonly ITypeResolverService _typeResolverService;

        /// <summary>
        /// A static resources service instance is im char of resolving texts for enumerations,
        /// defined by this project or by a given pathway. This service can load translated
        /// strings for any loaded framework.
        /// </summary>
        private readonly IProvideStaticResourcesService _staticResourcesService;

        /// <summary>
        /// This service can provide test names out outo information instances.
        /// </summary>
        private readonly IProvideAudiologyTestNameService _audiologyTestNameService;

        /// <summary>
        /// This service can provide audiology test result values.
        /// </summary>
        private readonly IProvideAudiologyTestResultService _audiologyTestResultService;

        /// <summary>
        /// This service can provide textual representations of audiology test results.
        /// </summary>
        private readonly IProvideAudiologyTestResultTextService _audiologyTestResultTextService;

        /// <summary>
        /// This service is in charge of providing a displayable text which contains the name and
        /// the serial number of an instrument.
        /// </summary>
        private readonly IProvideTestInstrumentInformationService _instrumentInformationExtractionService;

        /// <summary>
        /// This service provides textual information regardign the current transducer.
        /// </summary>
        private readonly IProvideTransducerInformationService _transducerInformationService;

        #endregion

        #region Properties

        private CommonTestInformationUiData _testData;

        /// <summary>
        /// Gets or sets the test data.
        /// </summary>
        public CommonTestInformationUiData TestData
        {
            get { return _testData; }
            set
            {
                // Assigning an equal value raises no PropertyChanged, so the bound report is not
                // refreshed needlessly; assigning null over existing data does raise it.
                if (Equals(value, _testData))
                {
                    return;
                }
                _testData = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new report view model instance.
        /// </summary>
        /// <param name="typeResolverService">A type resolver service instance. Must not be null.</param>
        /// <param name="staticResourcesService">A static resource service instance. Must not be null.</param>
        /// <param name="instrumentInformationExtractionService">An instrument information extraction service. Mut not be null.</param>
        /// <param name="audiologyTestResultService">An audiology test result service. Must not be null.</param>
        /// <param name="transducerInformationService">A transducer information service. Must not be null.</param>
        /// <param name="loadTrackingSystemConfigurationService">A configuration service which can load the current global configuraation. Must not be null.</param>
        /// <exception cref="ArgumentNullException">Thrown in case one of the required parameters is null.</exception>
        public CommonTestInformationViewModel(
            ITypeResolverService typeResolverService,
            IProvideStaticResourcesService staticResourcesService,
            IProvideAudiologyTestResultService audiologyTestResultService,
            IProvideTestInstrumentInformationService instrumentInformationExtractionService, 
            IProvideTransducerInformationService transducerInformationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            // The configuration service is used only inside this constructor and is not stored as
            // a field.
            if (typeResolverService == null) throw new ArgumentNullException("typeResolverService");
            if (staticResourcesService == null) throw new ArgumentNullException("staticResourcesService");
            if (audiologyTestResultService == null) throw new ArgumentNullException("audiologyTestResultService");
            if (instrumentInformationExtractionService == null) throw new ArgumentNullException("instrumentInformationExtractionService");
            if (transducerInformationService == null) throw new ArgumentNullException("transducerInformationService");

            _typeResolverService = typeResolverService;
            _staticResourcesService = staticResourcesService;
            _audiologyTestResultService = audiologyTestResultService;
            _instrumentInformationExtractionService = instrumentInformationExtractionService;
            _transducerInformationService = transducerInformationService;

            // Load() is called once, at construction, so configuration changes made later do not
            // affect an existing instance.
            var loadedSignature = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId;
            // A configuration without an id falls back to the factory default signature, so the
            // services resolved below always receive a signature.
            var currentSignature = loadedSignature.HasValue
                ? loadedSignature.GetValueOrDefault()
                : Signatures.FactoryDefaultSettings;

            // The name and result text services are resolved for the active configuration
            // signature instead of being injected, so their output can differ per configuration;
            // ResolveOrFactoryDefault is expected to return the factory default implementation
            // when no configuration-specific one is registered.
            _audiologyTestNameService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestNameService>(currentSignature);
            _audiologyTestResultTextService = typeResolverService.ResolveOrFactoryDefault<IProvideAudiologyTestResultTextService>(currentSignature);
        }

        #endregion

        #region IViewModel Implementation

        /// <summary>
        /// Initializes the current instance and passes the object which contains the
        /// necessary information for generating this subreport.
        /// </summary>
        /// <param name="parameter">A report parameter set.</param>
        public void Initialize(Object parameter)
        {
            // A parameter that is not a ReportParameterSet, or that carries neither test
            // parameter, leaves TestData unchanged.
            if (IsLoadDataAvailable(parameter))
            {
                LoadData(parameter);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Verifies whether the given object items represent a valid report parameter set.
        /// </summary>
        /// <param name="obj">The object which encapsulates the report parameters.</param>
        /// <returns>True for a valid object, false otherwise.</returns>
        private Boolean IsLoadDataAvailable(Object obj)
        {
            var objAsParameterSet = obj as ReportParameterSet;
            // Either parameter on its own is enough to pass this check, but LoadData needs both,
            // so a set carrying only one of them still reaches LoadData and ends with TestData set
            // to null.
            var audiologyTestInformationAvailable = objAsParameterSet != null && (objAsParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformation, out AudiologyTestInformation information) || objAsParameterSet.TryGetComplexValue(Signatures.ReportParameterTestDetailInformation, out ITestInformation detailInformation));
            return objAsParameterSet != null && audiologyTestInformationAvailable;
        }

        /// <summary>
        /// Loads all requested data from the given range of parameter.
        /// </summary>
        /// <param name="obj">The object which encapsulates the report parameters.</param>
        private void LoadData(Object obj)
        {
            var asParameterSet = obj as ReportParameterSet;
            if (asParameterSet == null) return;

            asParameterSet.TryGetComplexValue<AudiologyTestInformation>(Signatures.ReportParameterAudiologyTestInformation, out var information);
            asParameterSet.TryGetComplexValue<ITestInformation>(Signatures.ReportParameterTestDetailInformation, out var testInformation);

            // Both parameters are required to build the summary; if either is missing, TestData is
            // cleared rather than left holding data from an earlier Initialize call.
            if (information != null && testInformation != null)
            {
                TestData = GetData(information, testInformation);
            }
            else
            {
                TestData = null;
            }
        }

        /// <summary>
        /// Collects the necessary data from the given test information instances.
        /// </summary>
        /// <returns>A common test information data set.</returns>
        private CommonTestInformationUiData GetData(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
        {
            // Each field is filled independently; fields whose source yields nothing keep the
            // defaults of CommonTestInformationUiData.
            var retVal = new CommonTestInformationUiData();

            // The test name
            retVal.CommonTestName = _audiologyTestNameService.Get(audiologyTestInformation);

            // Ear
            if (_staticResourcesService.TryGet(audiologyTestInformation.ETestObject, out var earText))
            {
                retVal.Ear = earText;
            }

            // Instrument information
            retVal.Instrument = _instrumentInformationExtractionService.GetInstrumentSerial(audiologyTestInformation, testDetailInformation);

            // Transducer
            var transducer = _transducerInformationService.Get(testDetailInformation);
            // Null, empty or whitespace-only transducer text is ignored, so Transducer keeps its
            // default value.
            if (!string.IsNullOrWhiteSpace(transducer))
            {
                retVal.Transducer = transducer;
            }

            // Date
            retVal.TestDate = audiologyTestInformation.TestDate;

            // Test Result - left test result
            var leftTestResultAvailable = _audiologyTestResultService.IsLeftEarTestResultAvailable(audiologyTestInformation);
            var rightTestResultAvailable = _audiologyTestResultService.IsRightEarTestResultAvailable(audiologyTestInformation);

            // When both ears have a result, the right-ear block below runs after this one and
            // overwrites CommonTestResult, so the right-ear text is what remains; the left-ear
            // text survives only when no right-ear result is available.
            if (leftTestResultAvailable)
            {
                var testResultValue = _audiologyTestResultService.GetLeftEarAudiologyTestResult(audiologyTestInformation);
                // A result that is flagged as available but has no value produces an empty string,
                // so the text is cleared rather than left unset.
                retVal.CommonTestResult = testResultValue.HasValue
                    ? _audiologyTestResultTextService.Get(testResultValue.Value)
                    : string.Empty;
            }

            // Test Result - right test result
            if (rightTestResultAvailable)
            {
                var testResultValue = _audiologyTestResultService.GetRightEarAudiologyTestResult(audiologyTestInformation);
                retVal.CommonTestResult = testResultValue.HasValue
                    ? _audiologyTestResultTextService.Get(testResultValue.Value)
                    : string.Empty;
            }

            // Detail Test Result
            if (_typeResolverService.IsResolvable<IProvideTestDetailResultTextService>(audiologyTestInformation.TestTypeSignature))
            {
                var detailResultService = _typeResolverService.Resolve<IProvideTestDetailResultTextService>(audiologyTestInformation.TestTypeSignature);
                retVal.DetailTestResult = detailResultService.GetCommonName(testDetailInformation);
            }

            // User Name
            retVal.User = audiologyTestInformation.UserName;

            return retVal;
        }

        #endregion
    }
}
