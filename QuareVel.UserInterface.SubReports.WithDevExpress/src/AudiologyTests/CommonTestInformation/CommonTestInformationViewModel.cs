/*
 * Builds the common header data for an audiology test report section: test type, ear, instrument,
 * transducer, test date, result text and user. Initialize first checks that the parameter is a
 * ReportParameterSet holding at least one of two complex values. LoadData then reads both values,
 * and GetData turns them into a new CommonTestInformationUiData through the injected name,
 * resource, result-text and extraction services. The result is assigned to TestData, which
 * notifies bound views.
 */
using System;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Common;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Mvvm.Model;
using QuareVel.ResourceManagement.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.AudiologyTests.CommonTestInformation
{
    public class CommonTestInformationViewModel : ObservableEntity, IViewModel
    {
        #region Private Fields 

        private readonly IProvideStaticResourcesService _staticResourcesService;
        private readonly IProvideTestNameService _testNameService;
        private readonly IProvideTestResultTextService _testResultTextProviderService;
        private readonly IExtractInstrumentInformationService _instrumentInformationExtractionService;
        private readonly IExtractTransducerInformationService _transducerInformationExtratctionService;

        private CommonTestInformationUiData _testData;

        #endregion

        #region Public Properties

        public CommonTestInformationUiData TestData
        {
            get => _testData;
            set
            {
                // Skips both the assignment and the change notification when Equals reports the
                // new value matches the current one.
                if (Equals(value, _testData)) return;
                _testData = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// All five services are required. They are checked in parameter order, so the first null
        /// one is the one named in the ArgumentNullException.
        /// </summary>
        public CommonTestInformationViewModel([NotNull]IProvideStaticResourcesService staticResourcesService,
            [NotNull]IProvideTestNameService testNameService,
            [NotNull]IProvideTestResultTextService testResultTextProviderService,
            [NotNull]IExtractInstrumentInformationService instrumentInformationExtractionService,
            [NotNull]IExtractTransducerInformationService transducerInformationExtratctionService)
        {
            if (staticResourcesService == null)
            {
                throw new ArgumentNullException(nameof(staticResourcesService));
            }

            if (testNameService == null)
            {
                throw new ArgumentNullException(nameof(testNameService));
            }

            if (testResultTextProviderService == null)
            {
                throw new ArgumentNullException(nameof(testResultTextProviderService));
            }

            if (instrumentInformationExtractionService == null)
            {
                throw new ArgumentNullException(nameof(instrumentInformationExtractionService));
            }

            if (transducerInformationExtratctionService == null)
            {
                throw new ArgumentNullException(nameof(transducerInformationExtratctionService));
            }

            _staticResourcesService = staticResourcesService;
            _testNameService = testNameService;
            _testResultTextProviderService = testResultTextProviderService;
            _instrumentInformationExtractionService = instrumentInformationExtractionService;
            _transducerInformationExtratctionService = transducerInformationExtratctionService;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// When the parameter is not usable, nothing happens and TestData keeps its previous value,
        /// which is null before any successful load.
        /// </summary>
        public void Initialize(object parameter)
        {
            if (IsLoadDataAvailable(parameter))
            {
                LoadData(parameter);
            }
        }

        #endregion

        #region Private Methods

        #region Data

        /// <summary>
        /// Returns true when either value can be read; the out values are discarded here and read
        /// again in LoadData.
        /// </summary>
        private bool IsLoadDataAvailable(object obj)
        {
            return obj is ReportParameterSet reportParameterSet &&
                   (reportParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformation,
                        out AudiologyTestInformation _) ||
                    reportParameterSet.TryGetComplexValue(Signatures.ReportParameterTestDetailInformation,
                        out ITestInformation _));
        }

        private void LoadData(object obj)
        {
            // Repeats the type test from IsLoadDataAvailable to get a typed variable, so this
            // method can be called on its own without failing.
            if (!(obj is ReportParameterSet reportParameterSet))
            {
                return;
            }

            // The Try results are not checked, because GetData allows either value to be missing.
            reportParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformation,
                out AudiologyTestInformation audiologyTestInformation);
            reportParameterSet.TryGetComplexValue(Signatures.ReportParameterTestDetailInformation,
                out ITestInformation testDetailInformation);

            TestData = GetData(audiologyTestInformation, testDetailInformation);
        }

        /// <summary>
        /// Each field without a source keeps the default that the new CommonTestInformationUiData
        /// object gives it.
        /// </summary>
        private CommonTestInformationUiData GetData(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
        {
            var result = new CommonTestInformationUiData();

            if (testDetailInformation != null)
            {
                var testTypeCode = testDetailInformation.TestTypeCode;
                // The name service receives the test name when audiology information exists, or
                // null when it does not, together with the detail's type code and type, and
                // chooses among them.
                result.TestType = _testNameService?.GetTestNameByOrderedPreferedCriteria(audiologyTestInformation?.TestName, testDetailInformation.TestTypeCode, testDetailInformation.TestType);
            }

            if (audiologyTestInformation != null)
            {
                var testObject = audiologyTestInformation.ETestObject;
                // Ear is set only when the static resource lookup for the test object succeeds;
                // otherwise it stays at its default.
                if (_staticResourcesService.TryGet(audiologyTestInformation.ETestObject, out string ear))
                {
                    result.Ear = ear;
                }
            }

            // Unlike the other fields, the instrument is always requested, even when both inputs
            // are null, so the extraction service must handle null arguments.
            result.Instrument = _instrumentInformationExtractionService.Get(audiologyTestInformation, testDetailInformation);

            if (testDetailInformation != null)
            {
                var transducerInformation = _transducerInformationExtratctionService.Get(testDetailInformation);
                // A null, empty or whitespace-only transducer text leaves Transducer at its
                // default.
                if (!string.IsNullOrWhiteSpace(transducerInformation))
                {
                    result.Transducer = transducerInformation;
                }
            }

            result.TestDate = audiologyTestInformation?.TestDate;
            // With no detail information, the expression gives null, which is not equal to true,
            // so the result is string.Empty. A detail without a TestResult value also gives
            // string.Empty. By contrast, TestDate and User become null when the audiology
            // information is missing.
            result.TestResult = testDetailInformation?.TestResult.HasValue == true ? _testResultTextProviderService.GetCommonTestResultName(testDetailInformation.TestResult.Value) : string.Empty;
            result.User = audiologyTestInformation?.UserName;

            return result;
        }
        
        #endregion

        #endregion
    }
}
