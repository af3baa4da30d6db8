using System.Collections.Generic;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <inheritdoc/>
internal class BavariaSolronorConsentStatusConverterService : IConvertBavariaSolronorConsentStatusService
{
    /// <summary>
    /// Keys cover every pairing of nullable screening consent with nullable tracking consent, null
    /// included, so both halves must be matched exactly.
    /// </summary>
    private readonly Dictionary<(ScreeningConsentType? screeningConsentStatus, TrackingConsentType? trackingConsentStatus), ConsentStatusValueType> _pathToBavariaSolronorMap;

    /// <inheritdoc/>
    public (bool isConverted, ConsentStatusValueType consentStatus) TryGet(ScreeningConsentType? pathScreeningConsentStatus, TrackingConsentType? pathTrackingConsentStatus)
    {
        var bavariaSolronorConsentStatus = ConsentStatusValueType.Empty;

        // A pairing absent from the table, such as a newly added enum member, returns false with
        // Empty so callers can tell "not mapped" from a mapped Empty.
        if (_pathToBavariaSolronorMap.ContainsKey((pathScreeningConsentStatus, pathTrackingConsentStatus)))
        {
            return (true, _pathToBavariaSolronorMap[(pathScreeningConsentStatus, pathTrackingConsentStatus)]);
        }

        return (false, bavariaSolronorConsentStatus);
    }

    public BavariaSolronorConsentStatusConverterService()
    {
        // Screening consent decides the result: none gives Empty, NoScreening gives Rejected,
        // PartnerSurvey gives Full and NA gives Unknown. OnlyMyself tracking overrides this and
        // always gives Empty.
        _pathToBavariaSolronorMap = new Dictionary<(ScreeningConsentType?, TrackingConsentType?), ConsentStatusValueType>()
        {
            { (null, null), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.NoConsent), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.OnlyMyself), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.OnlyNecessary), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.AllMyData), ConsentStatusValueType.Empty },

            { (ScreeningConsentType.NoScreening, null), ConsentStatusValueType.Rejected },
            { (ScreeningConsentType.NoScreening, TrackingConsentType.NoConsent), ConsentStatusValueType.Rejected },
            { (ScreeningConsentType.NoScreening, TrackingConsentType.OnlyMyself), ConsentStatusValueType.Empty },
            { (ScreeningConsentType.NoScreening, TrackingConsentType.OnlyNecessary), ConsentStatusValueType.Rejected },
            { (ScreeningConsentType.NoScreening, TrackingConsentType.AllMyData), ConsentStatusValueType.Rejected },

            { (ScreeningConsentType.PartnerSurvey, null), ConsentStatusValueType.Full },
            { (ScreeningConsentType.PartnerSurvey, TrackingConsentType.NoConsent), ConsentStatusValueType.Full },
            { (ScreeningConsentType.PartnerSurvey, TrackingConsentType.OnlyMyself), ConsentStatusValueType.Empty },
            { (ScreeningConsentType.PartnerSurvey, TrackingConsentType.OnlyNecessary), ConsentStatusValueType.Full },
            { (ScreeningConsentType.PartnerSurvey, TrackingConsentType.AllMyData), ConsentStatusValueType.Full },

            { (ScreeningConsentType.NA, null), ConsentStatusValueType.Unknown },
            { (ScreeningConsentType.NA, TrackingConsentType.NoConsent), ConsentStatusValueType.Unknown },
            { (ScreeningConsentType.NA, TrackingConsentType.OnlyMyself), ConsentStatusValueType.Empty },
            { (ScreeningConsentType.NA, TrackingConsentType.OnlyNecessary), ConsentStatusValueType.Unknown },
            { (ScreeningConsentType.NA, TrackingConsentType.AllMyData), ConsentStatusValueType.Unknown },
        };
    }
}
