/*
 * Records data exchange events as plain-text entries in the context's message service and keeps no
 * state of its own. Each tracking method builds a description with lines joined by
 * Environment.NewLine, then passes it with a message category to
 * dataExchangeContext.MessageService.Add. Test export entries combine the transmission ID with the
 * patient and test summary from the injected provider. Import entries depend on the generic S4H
 * type and describe a user, device, facility or risk factor, and configuration imports list the
 * ID, the result and the item counts. Start and Submit do nothing, so calls need no particular
 * order.
 */
using System.Text;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;
using PATH.DataExchange.PRISARIA.England.Model;
using PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.DataExchange.PRISARIA.England;
using QuareVel.UserManagement.Model;

namespace PATH.DataExchange.PRISARIA.England.Services.Export.ExportDataTracking;

/// <summary>
///     Track S4H data exchange entities and operations by adding the information to the data exchange message hub.
/// </summary>
internal class TrackDataExchangeByMessageHubService : ITrackS4HDataExchangeService
{
    #region Fields

    /// <summary>
    /// Supplies the patient and test summary text for both test export messages. It is set once in
    /// the constructor and cannot be null afterwards.
    /// </summary>
    private readonly IProvideS4HPatientSummary _localPatientSummaryService;

    #endregion

    #region Constructor/Destructor

    /// <summary>
    ///     Initializes a new instance of the <see cref="TrackDataExchangeByMessageHubService" /> class.
    /// </summary>
    /// <exception cref="ArgumentNullException">
    ///     <paramref name="localPatientSummaryService" /> <see langword="null" />
    /// </exception>
    public TrackDataExchangeByMessageHubService(IProvideS4HPatientSummary localPatientSummaryService)
    {
        // Failing here at construction lets the export tracking methods call the summary provider
        // without a null check.
        _localPatientSummaryService = localPatientSummaryService ??
                                      throw new ArgumentNullException(nameof(localPatientSummaryService));
    }

    #endregion

    #region IExportDataTracker

    /// <summary>
    /// Each message goes to the context as soon as it is tracked, so there is nothing to prepare
    /// for a run.
    /// </summary>
    public void Start(IS4HDataExchangeContext dataExchangeContext)
    {
    }

    /// <summary>
    /// Nothing is left to flush, because every message was already added when it was tracked.
    /// </summary>
    public void Submit(IS4HDataExchangeContext dataExchangeContext)
    {
    }

    #endregion

    #region ITrackS4HDataExchangeService

    public void TrackTestExportSuccessfully(IS4HDataExchangeContext dataExchangeContext,
        LocalExportPatientCandidate localExportPatient,
        AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid s4HTransmissionId)
    {
        // Builds two lines: "Transmission-ID: <guid>" followed by the multi-line patient and test
        // summary.
        string messageInformation = $"Transmission-ID: {s4HTransmissionId}{Environment.NewLine}{
            _localPatientSummaryService.GetPatientAndTestSummary(localExportPatient, localTest)}";
        dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.ExportTestSuccessfully,
            messageInformation);
    }

    public void TrackTestExportFailed(IS4HDataExchangeContext dataExchangeContext,
        LocalExportPatientCandidate localExportPatient,
        AudiologyTestInformation localTest, eSPTestResults s4HTestRecords, Guid? s4HTransmissionId,
        string failureDescription,
        Guid? additionalTagDataType = null, byte[]? additionalTagData = null, Guid? additionalTagDataChecksum = null)
    {
        // Uses the same layout as the success message, with failureDescription as a third part. A
        // null transmission ID is written as empty text, so the first line reads "Transmission-ID:
        // ".
        string messageInformation =
            $"Transmission-ID: {s4HTransmissionId}{Environment.NewLine}{
                _localPatientSummaryService.GetPatientAndTestSummary(localExportPatient, localTest)}{
                Environment.NewLine}{failureDescription}";
        dataExchangeContext.MessageService.Add(EspDataExchangeMessageCategory.ExportTestError,
            messageInformation);
    }

    public void TrackImportSuccessfully<TS4H, TLocal>(IS4HDataExchangeContext dataExchangeContext, TS4H s4HEntity,
        TLocal localEntity,
        EspDataExchangeMessageCategory messageCategory) where TS4H : class where TLocal : class
    {
        StringBuilder messageInformation = new StringBuilder();
        // IsAssignableFrom is true when TS4H is UserDetails itself or one of its base types or
        // interfaces, and the branches are tested in the order user, device, facility, risk
        // factor. If TS4H is object and the entity is a DeviceDetails, the user branch is entered,
        // the cast yields null, and an empty message is added with the category.
        if (typeof(TS4H).IsAssignableFrom(typeof(UserDetails)))
        {
            UserDetails? s4HUser = s4HEntity as UserDetails;
            // When localEntity is null or not a User, LoginName is written as empty text and the
            // line ends with "as .".
            User? localUser = localEntity as User;
            // If the cast fails, or the entity is null, the builder stays empty and the category
            // is added with an empty string.
            if (s4HUser != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Imported S4H user \"{s4HUser.ScreenerId}\" with login ID \"{
                        s4HUser.espUserID}\" as {localUser?.LoginName}.");
            }

            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else if (typeof(TS4H).IsAssignableFrom(typeof(DeviceDetails)))
        {
            DeviceDetails? s4HDevice = s4HEntity as DeviceDetails;
            if (s4HDevice != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Imported S4H device \"{s4HDevice.DeviceName}\", serial \"{
                        s4HDevice.SerialNumber}\", code \"{s4HDevice.espDeviceCode}\".");
            }

            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else if (typeof(TS4H).IsAssignableFrom(typeof(FacilityDetails)))
        {
            FacilityDetails? s4HFacility = s4HEntity as FacilityDetails;
            if (s4HFacility != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Imported S4H facility \"{s4HFacility.FacilityName}\".");
            }

            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else if (typeof(TS4H).IsAssignableFrom(typeof(RiskFactor)))
        {
            RiskFactor? s4HRiskFactor = s4HEntity as RiskFactor;
            if (s4HRiskFactor != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Imported S4H risk factor \"{s4HRiskFactor.RiskFactorValue}\".");
            }

            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else
        {
            // For S4H types outside the four above, no text is built and only the category is
            // recorded.
            dataExchangeContext.MessageService.Add(messageCategory);
        }
    }

    /// <summary>
    /// Failures are described with entity details only for user, device and facility types. Any
    /// other TS4H adds the failure description alone.
    /// </summary>
    public void TrackImportFailed<TS4H, TLocal>(IS4HDataExchangeContext dataExchangeContext, TS4H s4HEntity,
        TLocal localEntity, EspDataExchangeMessageCategory messageCategory,
        string failureDescription) where TS4H : class where TLocal : class
    {
        StringBuilder messageInformation = new StringBuilder();
        // Unlike the success path, failureDescription is appended in every branch, after the
        // entity line when there is one. For a device with failure "Timeout" the result is the
        // device line, a newline, then "Timeout". With a null entity the result is just "Timeout".
        if (typeof(TS4H).IsAssignableFrom(typeof(UserDetails)))
        {
            UserDetails? s4HUser = s4HEntity as UserDetails;
            if (s4HUser != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Failure while importing S4H user \"{s4HUser.ScreenerId}\" with login ID \"{
                        s4HUser.espUserID}\".");
            }

            AppendInformation(messageInformation, Environment.NewLine, failureDescription);
            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else if (typeof(TS4H).IsAssignableFrom(typeof(DeviceDetails)))
        {
            DeviceDetails? s4HDevice = s4HEntity as DeviceDetails;
            if (s4HDevice != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Failure while importing S4H device \"{s4HDevice.DeviceName}\", serial \"{
                        s4HDevice.SerialNumber}\", code \"{s4HDevice.espDeviceCode}\".");
            }

            AppendInformation(messageInformation, Environment.NewLine, failureDescription);
            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else if (typeof(TS4H).IsAssignableFrom(typeof(FacilityDetails)))
        {
            FacilityDetails? s4HFacility = s4HEntity as FacilityDetails;
            if (s4HFacility != null)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"Failure while importing S4H facility \"{s4HFacility.FacilityName}\".");
            }

            AppendInformation(messageInformation, Environment.NewLine, failureDescription);
            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
        else
        {
            AppendInformation(messageInformation, Environment.NewLine, failureDescription);
            dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
        }
    }

    public void TrackMessage(IS4HDataExchangeContext dataExchangeContext,
        EspDataExchangeMessageCategory messageCategory, string message)
    {
        // The caller's text is stored unchanged, without a transmission ID or other decoration.
        dataExchangeContext.MessageService.Add(messageCategory, message);
    }

    public void TrackConfigImportSucessfully(IS4HDataExchangeContext dataExchangeContext,
        EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, espSyncAllResponse? s4HResponse)
    {
        // Always writes the ID and "Operation-Result: Success". Only a non-null response adds its
        // message time and the count lines.
        StringBuilder messageInformation = new StringBuilder();
        AppendInformation(messageInformation, Environment.NewLine, $"Transmission-ID: {s4HTransmissionId}");
        AppendInformation(messageInformation, Environment.NewLine, "Operation-Result: Success");
        if (s4HResponse != null)
        {
            AppendInformation(messageInformation, Environment.NewLine, $"MessageDateTime: {s4HResponse.MessageDateTime}");
            // A count line appears only for a non-empty array. For example, 3 device users and an
            // empty risk factor array produce "DeviceUsers: 3" and no RiskFactors line.
            if (s4HResponse.DeviceUsers != null && s4HResponse.DeviceUsers.Length > 0)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"DeviceUsers: {s4HResponse.DeviceUsers?.Length.ToString() ?? "-"}");
            }

            if (s4HResponse.RiskFactors != null && s4HResponse.RiskFactors.Length > 0)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"RiskFactors: {s4HResponse.RiskFactors?.Length.ToString() ?? "-"}");
            }

            if (s4HResponse.ScreeningDevices != null && s4HResponse.ScreeningDevices.Length > 0)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"ScreeningDevices: {s4HResponse.ScreeningDevices?.Length.ToString() ?? "-"}");
            }

            if (s4HResponse.SiteFacilityData != null && s4HResponse.SiteFacilityData.Length > 0)
            {
                AppendInformation(messageInformation, Environment.NewLine,
                    $"SiteFacilityData: {s4HResponse.SiteFacilityData?.Length.ToString() ?? "-"}");
            }
        }

        dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
    }

    public void TrackConfigImportFailed(IS4HDataExchangeContext dataExchangeContext,
        EspDataExchangeMessageCategory messageCategory, Guid? s4HTransmissionId, string failureDescription)
    {
        // Always produces exactly three lines. An empty failureDescription still leaves the line
        // "Operation-Result-Detail: ", because the literal label is non-empty.
        StringBuilder messageInformation = new StringBuilder();
        AppendInformation(messageInformation, Environment.NewLine, $"Transmission-ID: {s4HTransmissionId}");
        AppendInformation(messageInformation, Environment.NewLine, "Operation-Result: Failure");
        AppendInformation(messageInformation, Environment.NewLine, "Operation-Result-Detail: " + failureDescription);
        dataExchangeContext.MessageService.Add(messageCategory, messageInformation.ToString());
    }

    #endregion

    /// <summary>
    /// Skips null or empty information entirely, and writes the prefix only when the builder
    /// already holds text, so separators fall only between pieces. Starting empty, "A" gives "A",
    /// then "" leaves it unchanged, then "B" gives "A", newline, "B".
    /// </summary>
    private void AppendInformation(StringBuilder text, string prefix, string? information)
    {
        if (text.Length > 0 && information?.Length > 0)
        {
            text.Append(prefix);
        }

        if (information?.Length > 0)
        {
            text.Append(information);
        }
    }
}
