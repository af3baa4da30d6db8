/*
 * Maps each pair of screening and tracking consent to one export consent status. The lookup table,
 * built in the constructor, covers 20 pairs: four screening states, null among them, times five
 * tracking states, null among them. TryGet reports whether the pair was found along with the
 * status. A pair missing from the table returns false and Empty.
 */
using System.Collections.Generic;

using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Converter.Demographics;

/// <inheritdoc/>
internal class BavariaSolronorConsentStatusConverterService : IConvertBavariaSolronorConsentStatusService
{
    /// <summary>
    /// The key is a value tuple, so nulls are real key parts, e.g. (Yes, null) and (Yes, Unknown)
    /// are separate entries.
    /// </summary>
    private readonly Dictionary<(ScreeningConsentType? screeningConsentStatus, TrackingConsentType? trackingConsentStatus), ConsentStatusValueType> _pathToBavariaSolronorMap;

    /// <inheritdoc/>
    public (bool, ConsentStatusValueType) TryGet(ScreeningConsentType? pathScreeningConsentStatus, TrackingConsentType? pathTrackingConsentStatus)
    {
        // Fallback returned with false when the pair has no entry.
        var bavariaSolronorConsentStatus = ConsentStatusValueType.Empty;

        // For example, (Yes, SimpleTracking) gives (true, Full) and (No, NoTracking) gives (true,
        // Empty). Empty can come from a match or from the fallback, so callers must check the
        // bool.
        if (_pathToBavariaSolronorMap.ContainsKey((pathScreeningConsentStatus, pathTrackingConsentStatus)))
        {
            return (true, _pathToBavariaSolronorMap[(pathScreeningConsentStatus, pathTrackingConsentStatus)]);
        }

        // Reached only for a pair missing from the table.
        return (false, bavariaSolronorConsentStatus);
    }

    /// <summary>
    /// Each instance builds its own copy of the table, and it is not changed after construction.
    /// </summary>
    public BavariaSolronorConsentStatusConverterService()
    {
        // Screening consent decides the result: none gives Empty, No gives Rejected,
        // Yes gives Full and Unknown gives Unknown. NoTracking overrides this and
        // always gives Empty.
        _pathToBavariaSolronorMap = new Dictionary<(ScreeningConsentType?, TrackingConsentType?), ConsentStatusValueType>()
        {
            { (null, null), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.Unknown), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.NoTracking), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.SimpleTracking), ConsentStatusValueType.Empty },
            { (null, TrackingConsentType.FullTracking), ConsentStatusValueType.Empty },

            { (ScreeningConsentType.No, null), ConsentStatusValueType.Rejected },
            { (ScreeningConsentType.No, TrackingConsentType.Unknown), ConsentStatusValueType.Rejected },
            { (ScreeningConsentType.No, TrackingConsentType.NoTracking), ConsentStatusValueType.Empty },
            { (ScreeningConsentType.No, TrackingConsentType.SimpleTracking), ConsentStatusValueType.Rejected },
            { (ScreeningConsentType.No, TrackingConsentType.FullTracking), ConsentStatusValueType.Rejected },

            { (ScreeningConsentType.Yes, null), ConsentStatusValueType.Full },
            { (ScreeningConsentType.Yes, TrackingConsentType.Unknown), ConsentStatusValueType.Full },
            { (ScreeningConsentType.Yes, TrackingConsentType.NoTracking), ConsentStatusValueType.Empty },
            { (ScreeningConsentType.Yes, TrackingConsentType.SimpleTracking), ConsentStatusValueType.Full },
            { (ScreeningConsentType.Yes, TrackingConsentType.FullTracking), ConsentStatusValueType.Full },

            { (ScreeningConsentType.Unknown, null), ConsentStatusValueType.Unknown },
            { (ScreeningConsentType.Unknown, TrackingConsentType.Unknown), ConsentStatusValueType.Unknown },
            { (ScreeningConsentType.Unknown, TrackingConsentType.NoTracking), ConsentStatusValueType.Empty },
            { (ScreeningConsentType.Unknown, TrackingConsentType.SimpleTracking), ConsentStatusValueType.Unknown },
            { (ScreeningConsentType.Unknown, TrackingConsentType.FullTracking), ConsentStatusValueType.Unknown },
        };
    }
}
