/*
 * Builds the rows of a single-patient screening result report from a report parameter set.
 * Initialize hands the parameter to LoadData, which reads the list of audiology test records and
 * skips null entries. For each remaining record it deserializes the raw detail data, decodes the
 * left and right ear result images, formats the test type, duration and instrument text, and picks
 * a grouping marker from the sequence group ids of neighbouring records. GetInstrumentName joins
 * device details, resolved by test type signature, with transducer labels. The finished list
 * replaces ReportData in one assignment. Common system configuration is read lazily on first use,
 * while tracking configuration is read once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.JALROVEX.Model;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.ScreeningReports.ReportDto;
using QuareVel.ScreeningReports.Resources;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.TrackingManagement.Model;
using System.Text;

namespace QuareVel.ScreeningReports.Reports
{
    /// <summary>
    /// View Model for single patient screening result report
    /// </summary>
    public class SinglePatientScreeningResultBasicReportViewModel : ObservableEntity, IViewModel
    {
        private readonly ITypeResolverService _typeResolverService;
        private readonly IProvideAudiologyTestResultService _audiologyTestResultProviderService;
        private readonly IProvideAudiologyTestResultImageBytesService _audiologyTestResultImageBytesProviderService;
        private readonly IProvideTestTypeName _testTypeNameProviderService;
        /// <summary>
        /// Backing field for ReportData; null when the last load found no test records.
        /// </summary>
        private IEnumerable<ReportSinglePatientScreeningResultBasicData> _reportData;
        /// <summary>
        /// Deferred so the common system configuration is only loaded when a non-empty record list
        /// first needs the system language.
        /// </summary>
        private readonly Lazy<CommonSystemConfiguration> _lazyCommonSystemConfiguration;
        
        public IEnumerable<ReportSinglePatientScreeningResultBasicData> ReportData
        {
            get
            {
                return _reportData;
            }
            set
            {
                // No change notification is raised when the new value equals the current one,
                // including null replacing null.
                if (Equals(value, _reportData))
                {
                    return;
                }

                _reportData = value;
                OnPropertyChanged(nameof(ReportData));
            }
        }
        
        public SinglePatientScreeningResultBasicReportViewModel(ITypeResolverService typeResolverService,
            IProvideAudiologyTestResultService audiologyTestResultProviderService,
            IProvideAudiologyTestResultImageBytesService audiologyTestResultImageBytesProviderService,
            ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService,
            ILoadConfigurationService<TrackingSystemConfiguration> loadTrackingSystemConfiguration)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _audiologyTestResultProviderService = audiologyTestResultProviderService ?? throw new ArgumentNullException(nameof(audiologyTestResultProviderService));
            _audiologyTestResultImageBytesProviderService = audiologyTestResultImageBytesProviderService ?? throw new ArgumentNullException(nameof(audiologyTestResultImageBytesProviderService));

            if (loadCommonSystemConfigurationService == null)
            {
                throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));
            }

            // Load is not called here; it runs on the first read of Value inside LoadData.
            _lazyCommonSystemConfiguration = new Lazy<CommonSystemConfiguration>(loadCommonSystemConfigurationService.Load);

            // The test type name provider is chosen by the tracking configuration id, falling back
            // to the factory default signature when that id is null. Unlike the common
            // configuration, this configuration is loaded immediately.
            _testTypeNameProviderService = typeResolverService.ResolveOrFactoryDefault<IProvideTestTypeName>(loadTrackingSystemConfiguration.Load().TrackingSystemConfigurationId ?? Signatures.FactoryDefaultSettings);
        }
        
        public void Initialize(object parameter)
        {
            LoadData(parameter);
        }
        
        private void LoadData(object obj)
        {
            // A null parameter or one of another type returns early without touching ReportData,
            // so rows from an earlier load remain.
            var parameterSet = obj as ReportParameterSet;
            if (parameterSet == null)
            {
                return;
            }

            var haveTestDatas = parameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformationList, out IEnumerable<AudiologyTestInformation> testDatas);
            // An array is reused as is, other sequences are materialized once, and a null sequence
            // becomes an empty array, so the indexed look-ahead below works on a stable array.
            var testDataList = testDatas as AudiologyTestInformation[] ?? testDatas?.ToArray() ?? Array.Empty<AudiologyTestInformation>();
            // A missing or empty list clears the report to null rather than to an empty row list.
            if (!haveTestDatas || !testDataList.Any())
            {
                ReportData = null;
                return;
            }

            // The configured system language decides the culture for test type names only; dates
            // use a different culture below.
            var language = new CultureInfo(_lazyCommonSystemConfiguration.Value.SystemLanguage);
            var reportDataList = new List<ReportSinglePatientScreeningResultBasicData>();
            // Holds the sequence group id most recently marked, carried across iterations so each
            // row can tell whether it continues, starts or ends a group.
            Guid? curSequenceGroupId = null;
            for (int index = 0; index < testDataList.Length; index++)
            {
                AudiologyTestInformation testData = testDataList[index];
                if (testData == null)
                {
                    continue;
                }
                
                ITestInformation parsedTestInformation = null;
                // Details are deserialized only when raw bytes exist, using a deserializer
                // resolved by the record's serializer id. Otherwise parsedTestInformation stays
                // null, and GetInstrumentName then skips the device lookups and transducer labels.
                if (testData.TestRawData is not null && testData.TestRawData.Any())
                {
                    var deserializeTestDetailDataService = _typeResolverService.Resolve<IDeserializeTestDetailDataService>(testData.TestRawDataSerializerId);
                    parsedTestInformation = deserializeTestDetailDataService.Deserialize(testData.TestRawData, testData.TestRawDataType, testData.TestRawDataSerializerConfigurationId);
                }
                
                // The result stays null when the provider reports no left ear result, and in that
                // case no image lookup is made.
                var leftEarResult = !_audiologyTestResultProviderService.IsLeftEarTestResultAvailable(testData)
                                        ? default(AudiologyTestResult?)
                                        : _audiologyTestResultProviderService.GetLeftEarAudiologyTestResult(testData);
                Image leftEarResultImage = null;
                if (leftEarResult is not null)
                {
                    // When no image bytes are returned, the row has no left ear image.
                    var leftEarResultImageBytes = _audiologyTestResultImageBytesProviderService.Get(leftEarResult);
                    if (leftEarResultImageBytes != null)
                    {
                        // GDI+ images can need their source stream for their whole lifetime, so
                        // the decoded image is copied into a bitmap before the stream is disposed.
                        using (var ms = new MemoryStream(leftEarResultImageBytes))
                        using (var decodedImage = Image.FromStream(ms))
                        {
                            leftEarResultImage = new Bitmap(decodedImage);
                        }
                    }
                }

                var rightEarResult = !_audiologyTestResultProviderService.IsRightEarTestResultAvailable(testData)
                    ? default(AudiologyTestResult?)
                    : _audiologyTestResultProviderService.GetRightEarAudiologyTestResult(testData);
                Image rightEarResultImage = null;
                if (rightEarResult is not null)
                {
                    var rightEarResultImageBytes = _audiologyTestResultImageBytesProviderService.Get(rightEarResult);
                    if (rightEarResultImageBytes != null)
                    {
                        // Same decode-and-copy as for the left ear, so the bitmap does not depend
                        // on the disposed stream.
                        using (var ms = new MemoryStream(rightEarResultImageBytes))
                        using (var decodedImage = Image.FromStream(ms))
                        {
                            rightEarResultImage = new Bitmap(decodedImage);
                        }
                    }
                }

                // The test type enum is passed as its integer value together with the report
                // culture.
                var type = _testTypeNameProviderService.Get((int)testData.TestType, language);
                var instrument = GetInstrumentName(testData, parsedTestInformation);
                string duration = null;
                if (testData.Duration.HasValue)
                {
                    // Duration is in milliseconds. For example, 65,000 gives "01:05", 3,725,000
                    // gives "01:02:05", and 90,061,000 (1 day, 1 h, 1 min, 1 s) gives
                    // "1.01:01:01".
                    var timeSpan = TimeSpan.FromMilliseconds(testData.Duration.Value);
                    if (timeSpan.TotalDays >= 1)
                    {
                        // more than 1 day
                        duration = $"{timeSpan:%d}.{timeSpan:hh}:{timeSpan:mm}:{timeSpan:ss}";
                    }
                    else if (timeSpan.TotalHours >= 1)
                    {
                        // more than 1 hour
                        duration = $"{timeSpan:hh}:{timeSpan:mm}:{timeSpan:ss}";
                    }
                    else
                    {
                        // only minutes and seconds
                        duration = $"{timeSpan:mm}:{timeSpan:ss}";
                    }
                }

                // By default a grouped record gets a single-point marker and an ungrouped record
                // gets none; the branches below upgrade this to start, middle or end markers.
                object groupingImage = testData.SequenceGroupId.HasValue ? ReportResources.VerticalTestPointSingle : null;
                // A group starts when none has been marked yet and the next record shares this
                // record's group id.
                if (!curSequenceGroupId.HasValue && testData.SequenceGroupId.HasValue && index + 1 < testDataList.Length && testDataList[index + 1].SequenceGroupId == testData.SequenceGroupId)
                {
                    groupingImage = ReportResources.VerticalTestSequencePointStart;
                    curSequenceGroupId = testData.SequenceGroupId.Value;
                }
                else if (curSequenceGroupId.HasValue && testData.SequenceGroupId.HasValue)
                {
                    // Trace for ids A,A,A,B,B: Start (A), Point, End, then Start (B) here because
                    // the open id A differs from B, and End. Because curSequenceGroupId is not
                    // cleared after an End, later groups start through this branch rather than the
                    // first one.
                    if (index + 1 < testDataList.Length && testDataList[index + 1].SequenceGroupId == testData.SequenceGroupId)
                    {
                        if (curSequenceGroupId == testData.SequenceGroupId)
                        {
                            groupingImage = ReportResources.VerticalTestSequencePoint;
                            curSequenceGroupId = testData.SequenceGroupId.Value;
                        }
                        else
                        {
                            groupingImage = ReportResources.VerticalTestSequencePointStart;
                            curSequenceGroupId = testData.SequenceGroupId.Value;
                        }
                    }
                    else if (curSequenceGroupId == testData.SequenceGroupId)
                    {
                        // The last record of the open group, whose next record has another id or
                        // which is last in the list, gets the end marker. A grouped record that
                        // matches neither neighbour keeps the single-point marker.
                        groupingImage = ReportResources.VerticalTestSequencePointEnd;
                        curSequenceGroupId = testData.SequenceGroupId.Value;
                    }
                }

                // A blank test name shows as "-". A missing date shows as empty; otherwise it is
                // formatted with the installed UI culture's date format rather than the configured
                // language. The grouping cast yields null for ungrouped rows.
                var reportData = new ReportSinglePatientScreeningResultBasicData
                {
                    Type = type,
                    Protocol = !string.IsNullOrWhiteSpace(testData.TestName) ? testData.TestName : "-",
                    Date = testData.TestDate == null ? string.Empty : testData.TestDate.ToString(CultureInfo.InstalledUICulture.DateTimeFormat),
                    LeftEarResultImage = leftEarResultImage,
                    RightEarResultImage = rightEarResultImage,
                    Duration = duration,
                    Instrument = instrument,
                    Examiner = testData.UserName,
                    GroupingImage = (Bitmap)groupingImage
                };

                reportDataList.Add(reportData);
            }

            // Assigned once after the loop, so the view gets a single change notification for the
            // whole list.
            ReportData = reportDataList;
        }
        
        /// <summary>
        /// The result has the device description on its first line, followed by one line per
        /// non-blank transducer label. It is an empty string when neither lookup applies.
        /// </summary>
        private string GetInstrumentName(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
        {
            var instrumentName = new StringBuilder();
            
            // An empty signature or one without a registered instrument service skips the device
            // part entirely.
            if (audiologyTestInformation.TestTypeSignature != Guid.Empty)
            {
                if (_typeResolverService.IsResolvable<IProvideTestInstrumentInformationService>(audiologyTestInformation.TestTypeSignature))
                {
                    var provideTestInstrumentInformationService = _typeResolverService.Resolve<IProvideTestInstrumentInformationService>(audiologyTestInformation.TestTypeSignature);

                    // The friendly name is preferred. The serial and type name are only fetched
                    // when the friendly name is blank and parsed details exist.
                    var deviceFriendlyName = testDetailInformation != null ? provideTestInstrumentInformationService.GetDeviceFriendlyName(testDetailInformation) : null;
                    var instrumentSerial = testDetailInformation != null && string.IsNullOrWhiteSpace(deviceFriendlyName) ? provideTestInstrumentInformationService.GetInstrumentSerial(audiologyTestInformation, testDetailInformation) : null;
                    var deviceTypeName = testDetailInformation != null && string.IsNullOrWhiteSpace(deviceFriendlyName) ? provideTestInstrumentInformationService.GetDeviceTypeName(testDetailInformation) : null;
                    
                    // The fallback joins type name and serial and trims the result, so a type
                    // "Device" with serial "123" gives "Device 123", and a missing serial gives
                    // just "Device". With no parsed details, an empty string is appended.
                    instrumentName.Append(!string.IsNullOrWhiteSpace(deviceFriendlyName) ? deviceFriendlyName : $"{deviceTypeName} {instrumentSerial}".Trim());
                }
            }

            // The transducer service is resolved without a key, and labels are only added for
            // JALROVEX test information.
            if (_typeResolverService.IsResolvable<IProvideTransducerDetailInformationService>())
            {
                if (testDetailInformation is QuareVel.JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation asagTestInformation)
                {
                    var provideTransducerLabelService = _typeResolverService.Resolve<IProvideTransducerDetailInformationService>();
                    var labels = provideTransducerLabelService.GetTransducerLabelsWithSerial(asagTestInformation).ToList();
                    if (labels.Any())
                    {
                        foreach (var label in labels)
                        {
                            if (!string.IsNullOrWhiteSpace(label))
                            {
                                // Each label is prefixed with a newline, so when the device part
                                // is empty the text begins with a line break.
                                instrumentName.Append($"{Environment.NewLine}{label}");
                            }
                        }
                    }
                }
            }

            return instrumentName.ToString();
        }
    }
}
