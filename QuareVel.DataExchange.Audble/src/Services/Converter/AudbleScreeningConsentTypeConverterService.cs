/*
 * Converts consent between the patient-management pair (screening consent plus tracking consent)
 * and the single Audble consent status, in both directions. The forward method starts from Empty
 * and picks a status from the combination of the two inputs. The reverse method maps a status back
 * into the pair. The two are not exact inverses: forward turns No into Empty with a true flag,
 * while reverse turns Empty into the default (false, null, null).
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.PatientManagement.Model;

namespace QuareVel.DataExchange.Audble.Services.Converter;

public class AudbleScreeningConsentTypeConverterService : IConvertScreeningConsentTypeService
{
    /// <summary>
    /// Tracking consent is consulted only when screening consent is Yes. For No or Unknown it is
    /// ignored.
    /// </summary>
    public (bool, ConsentStatusType) TryConvert(ScreeningConsentType? screeningConsentType,
                                                              TrackingConsentType?   trackingConsentType)
    {
        var audbleConsentStatusType = new ConsentStatusType
                                      {
                                          Value = ConsentStatusValue.Empty
                                      };

        if (!screeningConsentType.HasValue)
        {
            return (false, audbleConsentStatusType);
        }

        // No maps to Empty but counts as success. A true flag with Empty therefore means refusal,
        // while a false flag with Empty means null input or an unsupported combination.
        if (screeningConsentType == ScreeningConsentType.No)
        {
            return (true, audbleConsentStatusType);
        }

        // Unknown screening consent yields Unknown status whatever the tracking consent is.
        if (screeningConsentType == ScreeningConsentType.Unknown)
        {
            audbleConsentStatusType.Value = ConsentStatusValue.Unknown;

            return (true, audbleConsentStatusType);
        }

        // Consent with any tracking other than FullTracking or NoTracking, for example
        // SimpleTracking, returns false with Empty.
        if (screeningConsentType == ScreeningConsentType.Yes && trackingConsentType == TrackingConsentType.FullTracking)
        {
            audbleConsentStatusType.Value = ConsentStatusValue.Full;

            return (true, audbleConsentStatusType);
        }

        if (screeningConsentType == ScreeningConsentType.Yes && trackingConsentType == TrackingConsentType.NoTracking)
        {
            audbleConsentStatusType.Value = ConsentStatusValue.ScreeningOnly;

            return (true, audbleConsentStatusType);
        }

        return (false, audbleConsentStatusType);
    }

    public (bool, ScreeningConsentType?, TrackingConsentType?) TryConvert(ConsentStatusType audbleConsentStatusType)
    {
        // Unlike the forward method, which tolerates null input, this direction throws on a null
        // status object.
        if (audbleConsentStatusType is null)
        {
            throw new ArgumentNullException(nameof(audbleConsentStatusType));
        }

        switch (audbleConsentStatusType.Value)
        {
            case ConsentStatusValue.Unknown:
                return (true, ScreeningConsentType.Unknown, TrackingConsentType.Unknown);
            case ConsentStatusValue.Full:
                return (true, ScreeningConsentType.Yes, TrackingConsentType.FullTracking);
            case ConsentStatusValue.ScreeningOnly:
                return (true, ScreeningConsentType.Yes, TrackingConsentType.NoTracking);
        }

        // Empty, or any status not listed above, lands here and returns (false, null, null).
        return default;
    }
}
