/*
 * Builds the single-row header data for a test-details sub-report from the audiology test
 * information held in a report parameter set. Initialize takes the first left-ear and right-ear
 * entries and deserializes each one's raw detail data through a deserializer resolved by its
 * serializer signature. From that it gets a result image and an instrument description for each
 * ear. A base entry supplies the test type, protocol name, date and examiner, and the finished row
 * is published through ReportData, which raises a property change. The system language comes from
 * the common configuration, which is cached after it first loads, and sets the culture for
 * localized names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.ScreeningReports.ReportDto;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TrackingManagement.Model;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader
{
    /// <summary>
    /// A view model whose Initialize call fills ReportData. ReportData keeps its previous value
    /// when the parameter holds no usable test information or no base entry can be found.
    /// </summary>
    public class TestDetailsHeaderSubReportViewModel : ObservableEntity, IViewModel
    {
        private readonly ILogger _logger;
        private readonly ITypeResolverService _typeResolverService;
        private readonly IProvideTestTypeName _testTypeNameProviderService;
        private readonly IProvideAudiologyTestObjectNameService _testObjectNameService;
        private readonly IProvideAudiologyTestResultImageBytesService _audiologyTestResultImageBytesProviderService;
        private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;
        private IEnumerable<SubReportTestDetailData> _reportData;
        /// <summary>
        /// Filled by GetSystemLanguage on first use and reused on later calls.
        /// </summary>
        private CommonSystemConfiguration _commonSystemConfiguration;

        public IEnumerable<SubReportTestDetailData> ReportData
        {
            get => _reportData;
            set
            {
                // Equals(object, object) returns true for the same instance or for two nulls, so
                // assigning either one raises no change notification.
                if (Equals(value, _reportData)) return;
                _reportData = value;
                OnPropertyChanged();
            }
        }

        public TestDetailsHeaderSubReportViewModel(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService,
            IProvideAudiologyTestResultImageBytesService audiologyTestResultImageBytesProviderService,
            IProvideAudiologyTestObjectNameService testObjectNameService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfigurationService)
        {
            if (logFactoryService is null)
                throw new ArgumentNullException(nameof(logFactoryService));

            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _audiologyTestResultImageBytesProviderService = audiologyTestResultImageBytesProviderService ?? throw new ArgumentNullException(nameof(audiologyTestResultImageBytesProviderService));
            _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService ?? throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
            _testObjectNameService = testObjectNameService ?? throw new ArgumentNullException(nameof(testObjectNameService));

            // The test type name provider is picked here, once, from the tracking configuration
            // id, with the factory default signature when that id is null. A later change to the
            // tracking configuration does not affect an existing instance.
            var trackingTypeSignature = loadTrackingSystemConfigurationService.Load().TrackingSystemConfigurationId
                                        ?? Signatures.FactoryDefaultSettings;
            _testTypeNameProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(trackingTypeSignature);
            _logger = logFactoryService.Create(Constants.LoggerName);
        }

        public void Initialize(object parameter)
        {
            LoadData(parameter);
        }

        private void LoadData(object obj)
        {
            // A parameter that is not a ReportParameterSet, a missing list key or a null list each
            // return early without touching ReportData.
            if (!(obj is ReportParameterSet p)) return;
            var tryGetAudiologyTestInformation = p.TryGetComplexValue<AudiologyTestInformation[]>(Signatures.ReportParameterAudiologyTestInformationList, out var audiologyTestInformationList);
            if (!tryGetAudiologyTestInformation) return;
            if (audiologyTestInformationList == null) return;
            var systemLanguage = GetSystemLanguage();
            // The configured language name becomes the culture used for the localized test-object
            // and test-type names below.
            var cultureInfo = new CultureInfo(systemLanguage);
            Image leftEarResultImage = null;
            string leftEarInstrumentString = null;
            Image rightEarResultImage = null;
            string rightEarInstrumentString = null;
            string earName = null;

            //Left
            var leftEarTestToAppend = audiologyTestInformationList.FirstOrDefault(t => t?.ETestObject == TestObject.LeftEar);
            // An ear is processed only when a deserializer is registered for its entry's
            // serializer id; otherwise its image and instrument text stay null.
            if (leftEarTestToAppend != null && _typeResolverService.IsResolvable<IDeserializeTestDetailDataService>(leftEarTestToAppend.TestRawDataSerializerId))
            {
                var deserializerService = _typeResolverService.ResolveOrFactoryDefault<IDeserializeTestDetailDataService>(leftEarTestToAppend.TestRawDataSerializerId);
                if (leftEarTestToAppend.TestRawData != null)
                {
                    var deserializedLeftEarTestInformation = deserializerService.Deserialize(leftEarTestToAppend.TestRawData, leftEarTestToAppend.TestRawDataType, leftEarTestToAppend.TestRawDataSerializerConfigurationId);
                    if (deserializedLeftEarTestInformation != null)
                    {
                        // The image is looked up from the entry's left-ear result value, not from
                        // the deserialized detail data.
                        var leftEarResultImageBytes = _audiologyTestResultImageBytesProviderService.Get(leftEarTestToAppend.ELeftEarTestResult);
                        if (leftEarResultImageBytes != null)
                        {
                            // The stream is left open, since the Image built from it stays in
                            // use by the report.
                            var ms = new MemoryStream(leftEarResultImageBytes);
                            leftEarResultImage = Image.FromStream(ms);
                        }
                        leftEarInstrumentString = GetInstrumentName(leftEarTestToAppend, deserializedLeftEarTestInformation);
                    }
                    // The ear name needs only non-null raw data, so it is set even when
                    // deserialization returns null.
                    earName = _testObjectNameService.GetTestObjectName((int)leftEarTestToAppend.TestObject, cultureInfo);
                }
            }

            //Right
            var rightEarTestToAppend = audiologyTestInformationList.FirstOrDefault(t => t?.ETestObject == TestObject.RightEar);
            if (rightEarTestToAppend != null && _typeResolverService.IsResolvable<IDeserializeTestDetailDataService>(rightEarTestToAppend.TestRawDataSerializerId))
            {
                var deserializerService = _typeResolverService.ResolveOrFactoryDefault<IDeserializeTestDetailDataService>(rightEarTestToAppend.TestRawDataSerializerId);
                if (rightEarTestToAppend.TestRawData != null)
                {
                    var deserializedRightEarTestInformation = deserializerService.Deserialize(rightEarTestToAppend.TestRawData, rightEarTestToAppend.TestRawDataType, rightEarTestToAppend.TestRawDataSerializerConfigurationId);
                    if (deserializedRightEarTestInformation != null)
                    {
                        var rightEarResultImageBytes = _audiologyTestResultImageBytesProviderService.Get(rightEarTestToAppend.ERightEarTestResult);
                        if (rightEarResultImageBytes != null)
                        {
                            // The stream stays open here too, because the Image keeps reading from
                            // it.
                            var ms = new MemoryStream(rightEarResultImageBytes);
                            rightEarResultImage = Image.FromStream(ms);
                        }
                        rightEarInstrumentString = GetInstrumentName(rightEarTestToAppend, deserializedRightEarTestInformation);
                    }
                }
                // Unlike the left branch, this runs even when the raw data is null. Because it
                // comes after the left branch, a right-ear entry replaces a left-ear name, so with
                // both ears present EarName names the right ear.
                earName = _testObjectNameService.GetTestObjectName((int)rightEarTestToAppend.TestObject, cultureInfo);
            }

            AudiologyTestInformation baseTestInformationToAppend;
            // With several entries the base must be the BothEars entry. For example, a list
            // holding only a Left and a Right entry yields null here, and the method returns
            // without publishing the per-ear work. A single entry is used as it is, and an empty
            // array gives null.
            if (audiologyTestInformationList.Length > 1)
                baseTestInformationToAppend = audiologyTestInformationList.FirstOrDefault(t => t.ETestObject == TestObject.BothEars);
            else
                baseTestInformationToAppend = audiologyTestInformationList.FirstOrDefault();

            if (baseTestInformationToAppend == null)
                return;
            // Uses the provider chosen in the constructor, with the system-language culture.
            var typeOfTestString = _testTypeNameProviderService.Get((int)baseTestInformationToAppend.TestType, cultureInfo);
            var reportData = new SubReportTestDetailData
            {
                Type = typeOfTestString
            };
            // A blank or whitespace test name shows as "-".
            reportData.Protocol = !string.IsNullOrWhiteSpace(baseTestInformationToAppend.TestName) ? baseTestInformationToAppend.TestName : "-";
            // The date uses the installed UI culture, not the configured system language.
            reportData.TestDate = baseTestInformationToAppend.TestDate.ToString(CultureInfo.InstalledUICulture);
            reportData.LeftEarResultImage = leftEarResultImage;
            reportData.RightEarResultImage = rightEarResultImage;
            reportData.EarName = earName;
            // The left ear's instrument text wins when it is non-empty; otherwise the right ear's
            // is used, which may itself be null.
            reportData.Instrument = string.IsNullOrEmpty(leftEarInstrumentString) ? rightEarInstrumentString : leftEarInstrumentString;
            reportData.Examiner = baseTestInformationToAppend.UserName;
            // A new one-element array is always a different instance, so each successful load
            // raises the change notification.
            ReportData = new[] { reportData };
        }

        /// <summary>
        /// Returns the cached language once a configuration has been loaded.
        /// </summary>
        private string GetSystemLanguage()
        {
            if (_commonSystemConfiguration != null) return _commonSystemConfiguration.SystemLanguage;
            try
            {
                _commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failure while loading common system configuration");
                // The failure is logged and rethrown, so Initialize fails with it. The field stays
                // null, so a later call tries the load again.
                throw;
            }
            return _commonSystemConfiguration.SystemLanguage;
        }

        private string GetInstrumentSerial(ITestInformation testInformation)
        {
            if (!string.IsNullOrWhiteSpace(((IProvideSerialInformation)testInformation)?.Serial))
                return ((IProvideSerialInformation)testInformation).Serial;

            var sn = testInformation?.GetType().GetProperty("InstrumentSerialNumber")?.GetValue(testInformation);
            return sn?.ToString();
        }

        /// <summary>
        /// Builds a multi-line description. The first line is the device's friendly name, or else
        /// the device type and serial joined by a space and trimmed. Each non-blank transducer
        /// label is then appended on its own line. For example, a blank friendly name, type
        /// "Screener" and serial "123" give "Screener 123". If the first part is empty, the text
        /// starts with a newline.
        /// </summary>
        private string GetInstrumentName(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
        {
            var instrumentNameBuilder = new StringBuilder();
            if (audiologyTestInformation.TestTypeSignature != null)
                if (_typeResolverService.IsResolvable<IProvideTestInstrumentInformationService>(audiologyTestInformation.TestTypeSignature))
                {
                    var typeService = _typeResolverService.Resolve<IProvideTestInstrumentInformationService>(audiologyTestInformation.TestTypeSignature);
                    var deviceName = testDetailInformation != null ? typeService.GetDeviceFriendlyName(testDetailInformation) : null;
                    // The serial and device type are only queried when the friendly name is blank,
                    // and both stay null without detail information.
                    var serial = testDetailInformation != null && string.IsNullOrWhiteSpace(deviceName) ? typeService.GetInstrumentSerial(audiologyTestInformation, testDetailInformation) : null;
                    var deviceType = testDetailInformation != null && string.IsNullOrWhiteSpace(deviceName) ? typeService.GetDeviceTypeName(testDetailInformation) : null;
                    // Trimming drops the joining space when the type or the serial is null or
                    // empty.
                    instrumentNameBuilder.Append(!string.IsNullOrWhiteSpace(deviceName) ? deviceName : (deviceType + " " + serial).Trim());
                }

            // Transducer labels are added only when a transducer service is registered and the
            // detail data implements IJalrovexTestInformation; otherwise the instrument text alone
            // is returned.
            if (!_typeResolverService.IsResolvable<IProvideTransducerDetailInformationService>())
                return instrumentNameBuilder.ToString();
            if (testDetailInformation is not IJalrovexTestInformation asagTestInformation) return instrumentNameBuilder.ToString();
            var serviceTransducer = _typeResolverService.Resolve<IProvideTransducerDetailInformationService>();

            var transducerDetails = serviceTransducer.GetTransducerLabelsWithSerial(asagTestInformation)?.ToList();
            // A null or empty label list adds nothing.
            if (transducerDetails == null || !transducerDetails.Any()) return instrumentNameBuilder.ToString();
            foreach (var td in transducerDetails)
                if (!string.IsNullOrWhiteSpace(td))
                    instrumentNameBuilder.Append($"{Environment.NewLine}{td}");

            return instrumentNameBuilder.ToString();
        }
    }
}
