/*
 * Translates consent status both ways between the patient model's ConsentStatus and the exchange
 * ConsentStatusType, which pairs an id with a Value. Outbound conversion looks the status up in a
 * fixed map and fills both fields. Inbound conversion reads only the Value and ignores the id.
 * Each direction reports success through the bool of its tuple instead of throwing, except that a
 * null inbound object throws.
 */
using System;
using System.Collections.Generic;

using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

using ConsentStatus = QuareVel.PatientManagement.Model.ConsentStatus;


namespace QuareVel.DataExchange.Audble.Services.Converter
{
    public class AudbleConsentTypeConverterService : IConvertConsentStatusType
    {
        /// <summary>
        /// The None entry doubles as the fallback for any unmapped input, so removing it makes
        /// every outbound conversion throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<ConsentStatus, (ConsentStatusId consentStatusId, ConsentStatusValue consentStatusValue)> _pathToAudbleMap = new Dictionary<ConsentStatus, (ConsentStatusId consentStatusId, ConsentStatusValue consentStatusValue)>
        {
            {
                PatientManagement.Model.ConsentStatus.None,
                (ConsentStatusId.Item290, ConsentStatusValue.Empty)
            },
            {
                PatientManagement.Model.ConsentStatus.Screening,
                (ConsentStatusId.Item293, ConsentStatusValue.ScreeningOnly)
            },
            {
                PatientManagement.Model.ConsentStatus.Full,
                (ConsentStatusId.Item292, ConsentStatusValue.Full)
            }
        };

        /// <summary>
        /// A null status, or one missing from the map, returns false with the None pair. For
        /// example, Screening yields true with Item293 and ScreeningOnly.
        /// </summary>
        public (bool, ConsentStatusType) TryConvertToAudble(ConsentStatus? pathConsentStatus)
        {
            // Starts from the None pair so a failed conversion still returns a complete
            // object with both id and value set.
            var audbleConsentStatusType = new ConsentStatusType
            {
                id = _pathToAudbleMap[ConsentStatus.None].consentStatusId,
                Value = _pathToAudbleMap[ConsentStatus.None].consentStatusValue
            };

            if (!pathConsentStatus.HasValue || !_pathToAudbleMap.ContainsKey(pathConsentStatus.Value))
            {
                return (false, audbleConsentStatusType);
            }

            // Both fields come from the same map entry, so id and Value stay consistent with each
            // other.
            audbleConsentStatusType.id = _pathToAudbleMap[pathConsentStatus.Value].consentStatusId;
            audbleConsentStatusType.Value = _pathToAudbleMap[pathConsentStatus.Value].consentStatusValue;

            return (true, audbleConsentStatusType);
        }


        /// <summary>
        /// An id that disagrees with Value goes unnoticed because only Value decides the result.
        /// Any Value outside the three listed gives false with a null status.
        /// </summary>
        public (bool, ConsentStatus?) TryConvert(ConsentStatusType audbleConsentStatusType)
        {
            // Null input is an error here, while the outbound method reports a missing status
            // through its false flag.
            if (audbleConsentStatusType == null)
            {
                throw new ArgumentNullException(nameof(audbleConsentStatusType));
            }

            return audbleConsentStatusType.Value switch
            {
                ConsentStatusValue.Empty => (true, PatientManagement.Model.ConsentStatus.None),
                ConsentStatusValue.Full => (true, PatientManagement.Model.ConsentStatus.Full),
                ConsentStatusValue.ScreeningOnly => (true, PatientManagement.Model.ConsentStatus.Screening),
                _ => (false, null)
            };
        }
    }
}
