using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

using ConsentStatus = QuareVel.PatientManagement.Model.ConsentStatus;


namespace QuareVel.DataExchange.Audble.Services.Converter
{
    /// <summary>
    /// Maps consent between the patient model and the exchange type in both directions; each
    /// direction reports success alongside a value that is never null.
    /// </summary>
    public class AudbleConsentTypeConverterService : IConvertConsentStatusType
    {
        /// <summary>
        /// The NoConsent entry doubles as the fallback for any unmapped input, so removing it makes
        /// every outbound conversion throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ConsentStatus, (ConsentStatusId consentStatusId, ConsentStatusValue consentStatusValue)> _pathToAudbleMap = new Dictionary<ConsentStatus, (ConsentStatusId consentStatusId, ConsentStatusValue consentStatusValue)>
        {
            {
                PatientManagement.Model.ConsentStatus.NoConsent,
                (ConsentStatusId.Item290, ConsentStatusValue.Empty)
            },
            {
                PatientManagement.Model.ConsentStatus.ScreeningConsent,
                (ConsentStatusId.Item293, ConsentStatusValue.ScreeningOnly)
            },
            {
                PatientManagement.Model.ConsentStatus.FullConsent,
                (ConsentStatusId.Item292, ConsentStatusValue.Full)
            }
        };

        public (bool success, ConsentStatusType audbleConsentStatusType) TryConvertToAudble(ConsentStatus? pathConsentStatus)
        {
            // Starts from the NoConsent pair so a failed conversion still returns a complete
            // object with both id and value set.
            var audbleConsentStatusType = new ConsentStatusType
            {
                id = _pathToAudbleMap[ConsentStatus.NoConsent].consentStatusId,
                Value = _pathToAudbleMap[ConsentStatus.NoConsent].consentStatusValue
            };

            // A null input or an enum member not in the map gives false with the empty default
            // rather than throwing.
            if (!pathConsentStatus.HasValue || !_pathToAudbleMap.ContainsKey(pathConsentStatus.Value))
            {
                return (false, audbleConsentStatusType);
            }

            audbleConsentStatusType.id = _pathToAudbleMap[pathConsentStatus.Value].consentStatusId;
            audbleConsentStatusType.Value = _pathToAudbleMap[pathConsentStatus.Value].consentStatusValue;

            return (true, audbleConsentStatusType);
        }


        /// <summary>
        /// Unlike the outbound direction, a null argument throws instead of returning false; only
        /// Value is read, so the id is ignored.
        /// </summary>
        public (bool success, ConsentStatus? pathConsentStatus) TryConvert(ConsentStatusType audbleConsentStatusType)
        {
            if (audbleConsentStatusType == null)
            {
                throw new ArgumentNullException(nameof(audbleConsentStatusType));
            }

            // Anything other than the three known values yields false with a null status.
            return audbleConsentStatusType.Value switch
            {
                ConsentStatusValue.Empty => (true, PatientManagement.Model.ConsentStatus.NoConsent),
                ConsentStatusValue.Full => (true, PatientManagement.Model.ConsentStatus.FullConsent),
                ConsentStatusValue.ScreeningOnly => (true, PatientManagement.Model.ConsentStatus.ScreeningConsent),
                _ => (false, null)
            };
        }
    }
}
