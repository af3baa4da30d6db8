/*
 * Builds the single data row for a side-by-side test details header from a report parameter set.
 * Initialize hands the parameter to LoadData, which takes the first audiology test information and
 * resolves a deserializer keyed by its serializer id. It then turns the raw test data into test
 * information and fills ReportData with description, date, result text, instrument and examiner.
 * Each service lookup through the type resolver is guarded by IsResolvable, so a missing
 * registration ends the load or keeps a default instead of throwing. The common system
 * configuration is loaded on first use and cached, and it picks the culture for the result text.
 */
using System;
using System.Globalization;
using System.Linq;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Services.Contracts.TransducerManagement;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.ScreeningReports.ReportDto;
using QuareVel.ScreeningReports.Resources;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.ScreeningReports.SubReports.TestDetailsHeader;

public class SideBySideTestDetailsHeaderSubReportViewModel : ObservableEntity, IViewModel
{
    private readonly ILogger _logger;
    private readonly ITypeResolverService _typeResolverService;
    private readonly ILoadConfigurationService<CommonSystemConfiguration> _loadCommonSystemConfigurationService;

    private SideBySideSubReportTestDetailData _reportData;
    private CommonSystemConfiguration _commonSystemConfiguration;

    public SideBySideSubReportTestDetailData ReportData
    {
        get => _reportData;
        set
        {
            // Assigning an equal value raises no PropertyChanged, so bindings are not refreshed
            // for an unchanged row.
            if (Equals(value, _reportData)) return;

            _reportData = value;
            OnPropertyChanged(nameof(ReportData));
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SideBySideTestDetailsHeaderSubReportViewModel"/> class.
    /// </summary>
    /// <param name="logFactoryService">The log factory service.</param>
    /// <param name="typeResolverService">The type resolver service.</param>
    /// <param name="loadCommonSystemConfigurationService">The load common system configuration service.</param>
    public SideBySideTestDetailsHeaderSubReportViewModel(
        ILogFactoryService logFactoryService,
        ITypeResolverService typeResolverService,
        ILoadConfigurationService<CommonSystemConfiguration> loadCommonSystemConfigurationService)
    {
        // All three services are required; a null argument fails construction before any field is
        // set.
        if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));
        if (typeResolverService == null) throw new ArgumentNullException(nameof(typeResolverService));
        if (loadCommonSystemConfigurationService == null) throw new ArgumentNullException(nameof(loadCommonSystemConfigurationService));

        _typeResolverService = typeResolverService;
        _loadCommonSystemConfigurationService = loadCommonSystemConfigurationService;
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <summary>
    /// Initializes the specified parameter.
    /// </summary>
    /// <param name="parameter">The parameter.</param>
    public void Initialize(object parameter)
    {
        // ReportData is not cleared here, so when LoadData returns early the value from any
        // earlier call stays in place.
        LoadData(parameter);
    }

    /// <summary>
    /// Loads the data.
    /// </summary>
    /// <param name="obj">The object.</param>
    private void LoadData(object obj)
    {
        ReportParameterSet reportParameterSet = obj as ReportParameterSet;
        // A null parameter or one of another type ends the load silently.
        if (reportParameterSet == null) return;

        bool hasTestInformation = reportParameterSet
            .TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformationList, out AudiologyTestInformation[] audiologyTestInformationList);
        // Both a failed lookup and a stored null array stop here.
        if (!hasTestInformation || audiologyTestInformationList == null) return;

        // Only the first entry is used, even when the array holds several tests; an empty array
        // yields null and ends the load.
        AudiologyTestInformation audiologyTestInformation = audiologyTestInformationList.FirstOrDefault();
        if (audiologyTestInformation == null) return;

        // Without a deserializer registered under this serializer id, no report data is produced.
        if (!_typeResolverService.IsResolvable<IDeserializeTestDetailDataService>(audiologyTestInformation.TestRawDataSerializerId)) return;

        IDeserializeTestDetailDataService deserializeTestDetailDataService = _typeResolverService
            .Resolve<IDeserializeTestDetailDataService>(audiologyTestInformation.TestRawDataSerializerId);

        ITestInformation testInformation = deserializeTestDetailDataService
            .Deserialize(audiologyTestInformation.TestRawData, audiologyTestInformation.TestRawDataType, audiologyTestInformation.TestRawDataSerializerConfigurationId);
        if (testInformation == null) return;

        string instrumentName = GetInstrumentName(audiologyTestInformation, testInformation);

        // GetSystemLanguage rethrows configuration load failures, and the CultureInfo constructor
        // throws for an unknown culture name, so either case escapes Initialize.
        var cultureInfo = new CultureInfo(GetSystemLanguage());
        var resourceManager = ReportResources.ResourceManager;
        // The not-available text is the default. It is replaced only when a result-text service is
        // registered for the detail test type signature (with the factory default settings, as the
        // devices register theirs).
        string resultText = resourceManager
            .GetString("TestDetailsSubReport_SideEar_NotAvailableResult_Text", cultureInfo);

        // The key pairs the factory default settings signature with the detail test type
        // signature, the tuple under which result-text services are looked up.
        var resultTextKey = (Signatures.FactoryDefaultSettings, testInformation.DetailTestTypeSignature);
        if (_typeResolverService.IsResolvable<IProvideTestDetailResultTextService>(resultTextKey))
        {
            IProvideTestDetailResultTextService provideTestDetailResultTextService = _typeResolverService
                .Resolve<IProvideTestDetailResultTextService>(resultTextKey);

            // Whatever the service returns replaces the not-available text, including an empty or
            // null string.
            resultText = provideTestDetailResultTextService.GetCommonName(testInformation);
        }

        // The test date uses the installed UI culture, not the system-language culture used for
        // the result text.
        SideBySideSubReportTestDetailData reportData = new()
        {
            TestDescription = audiologyTestInformation.TestName,
            TestDate = audiologyTestInformation.TestDate.ToString(CultureInfo.InstalledUICulture),
            Result = resultText,
            Instrument = instrumentName,
            Examiner = audiologyTestInformation.UserName
        };

        // Going through the property raises PropertyChanged only when the new row differs from the
        // current one.
        ReportData = reportData;
    }

    /// <summary>
    /// Returns the cached configuration's language once a load has succeeded, so the configuration
    /// is read at most once per successful load.
    /// </summary>
    private string GetSystemLanguage()
    {
        if (_commonSystemConfiguration != null)
        {
            return _commonSystemConfiguration.SystemLanguage;
        }

        try
        {
            // On failure the error is logged and rethrown, and the cache stays null, so the next
            // call tries loading again.
            _commonSystemConfiguration = _loadCommonSystemConfigurationService.Load();        
        }
        catch (Exception exception)
        {
            _logger.Error(exception, "Failure while loading common system configuration");
            throw;
        }

        return _commonSystemConfiguration.SystemLanguage;
    }

    /// <summary>
    /// Gets the instrument serial.
    /// </summary>
    /// <param name="testInformation">The test information.</param>
    private string GetInstrumentSerial(ITestInformation testInformation)
    {
        if (testInformation is InstrumentManagement.Contracts.Model.IProvideSerialInformation { Serial: var serialInformation } && !string.IsNullOrWhiteSpace(serialInformation)) return serialInformation;

        var serial = testInformation?
            .GetType()
            .GetProperty("InstrumentSerialNumber")?
            .GetValue(testInformation);
        return serial?.ToString();
    }

    /// <summary>
    /// Joins an instrument part from the test-type provider with the transducer labels. For
    /// example, with a blank friendly name, type name "A" and a null serial, the instrument part is
    /// "A". Two labels "L1" and "L2" then give "A L1 L2".
    /// </summary>
    private string GetInstrumentName(AudiologyTestInformation audiologyTestInformation, ITestInformation testDetailInformation)
    {
        System.Text.StringBuilder instrumentNameStringBuffer = new();

        // An empty test type signature skips the instrument part entirely, leaving only transducer
        // labels.
        if (audiologyTestInformation.TestTypeSignature != Guid.Empty)
        {
            if (_typeResolverService
                .IsResolvable<IProvideTestInstrumentInformationService>(audiologyTestInformation.TestTypeSignature))
            {
                var testInstrumentFriendlyNameProvider = _typeResolverService
                    .Resolve<IProvideTestInstrumentInformationService>(audiologyTestInformation.TestTypeSignature);

                string deviceFriendlyName = testDetailInformation != null
                    ? testInstrumentFriendlyNameProvider.GetDeviceFriendlyName(testDetailInformation)
                    : null;

                // Serial and type name are fetched only when the friendly name is blank, so a
                // friendly name wins outright.
                string serialNr = testDetailInformation != null && string.IsNullOrWhiteSpace(deviceFriendlyName)
                    ? testInstrumentFriendlyNameProvider.GetInstrumentSerial(audiologyTestInformation, testDetailInformation)
                    : null;

                string deviceTypeName = testDetailInformation != null && string.IsNullOrWhiteSpace(deviceFriendlyName)
                    ? testInstrumentFriendlyNameProvider.GetDeviceTypeName(testDetailInformation)
                    : null;

                // Trim removes the joining space when one half is null or empty, e.g. null type
                // and serial "42" gives "42".
                instrumentNameStringBuffer.Append(!string.IsNullOrWhiteSpace(deviceFriendlyName)
                    ? deviceFriendlyName
                    : (deviceTypeName + " " + serialNr).Trim());
            }
        }

        // The transducer service is resolved without a key, unlike the keyed lookups above.
        if (_typeResolverService
            .IsResolvable<IProvideTransducerDetailInformationService>())
        {
            // Transducer labels apply only to test information of this interface; other detail
            // types add nothing here.
            if (testDetailInformation is JALROVEX.Model.AudiologyTestInformation.IJalrovexTestInformation asagDetailTestInformation)
            {
                var provideTransducerDetailInformationService = _typeResolverService
                    .Resolve<IProvideTransducerDetailInformationService>();
                var transducerLabelsWithSerial = provideTransducerDetailInformationService
                    .GetTransducerLabelsWithSerial(asagDetailTestInformation)
                    .ToList();
                if (transducerLabelsWithSerial.Any())
                {
                    foreach (var transducerNameWithSerial in transducerLabelsWithSerial)
                    {
                        // Blank labels are skipped; each kept label gets a leading space, so when
                        // the instrument part is empty the result starts with a space.
                        if (!string.IsNullOrWhiteSpace(transducerNameWithSerial))
                            instrumentNameStringBuffer.Append($" {transducerNameWithSerial}");
                    }
                }
            }
        }

        // Returns an empty string when neither the instrument part nor any label was added.
        return instrumentNameStringBuffer.ToString();
    }
}
