/*
 * Declares how the two nullable consent inputs, screening and tracking, combine into one export
 * consent status.
 */
namespace QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Converter.Demographics
{
    using global::QuareVel.DataExchange.BavariaSolronor.Model;
    using global::QuareVel.PatientManagement.Model;

    internal interface IConvertBavariaSolronorConsentStatusService
    {
        /// <summary>
        /// The flag reports whether a mapping was found, so a caller can tell a failed mapping
        /// apart from any status value.
        /// </summary>
        public (bool success, ConsentStatusValueType bavariaSolronorConsentStatus) TryGet(
            ScreeningConsentType? pathScreeningConsentStatus,
            TrackingConsentType? pathTrackingConsentStatus);
    }
}
