/*
 * Converts a test result detail into the exchange ear-screening state, an id paired with a Value.
 * Only the outbound direction is provided. Five details have entries in the map. Any other detail,
 * or a null input, comes back as false together with the Empty pair, so callers must check the
 * flag rather than test the object for null.
 */
using System;
using System.Collections.Generic;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;

namespace QuareVel.DataExchange.Audble.Services.Converter
{
    internal class AudbleEarScreeningStateValueConverterService : IConvertAudbleEarScreeningStateValueService
    {
        /// <summary>
        /// The Empty entry is read as the fallback for every call, so it must stay in the map or
        /// each conversion throws.
        /// </summary>
        private readonly Dictionary<JalrovexTestResultDetail, (EarScreeningStateId earScreeningStateId, EarScreeningStateValue earScreeningStateValue)> _pathToAudble = new Dictionary<JalrovexTestResultDetail, (EarScreeningStateId earScreeningStateId, EarScreeningStateValue earScreeningStateValue)>
        {
            {
                JalrovexTestResultDetail.Empty,
                (EarScreeningStateId.Item110, EarScreeningStateValue.Empty)
            },
            {
                JalrovexTestResultDetail.Pass,
                (EarScreeningStateId.Item115, EarScreeningStateValue.Pass)
            },
            {
                JalrovexTestResultDetail.Referred,
                (EarScreeningStateId.Item114, EarScreeningStateValue.Refer)
            },
            {
                // Abort is sent as Halted and CalibrationNoisy as ExcessiveAmbientNoise, so for
                // these two entries the exchange names differ from the model names.
                JalrovexTestResultDetail.Abort,
                (EarScreeningStateId.Item122, EarScreeningStateValue.Halted)
            },
            {
                JalrovexTestResultDetail.CalibrationNoisy,
                (EarScreeningStateId.Item119, EarScreeningStateValue.ExcessiveAmbientNoise)
            }
        };

        /// <summary>
        /// Each call builds a new object, so a caller can change the returned one without affecting
        /// later results.
        /// </summary>
        public (bool, EarScreeningStateType) TryConvert(JalrovexTestResultDetail? audiologyTestResultDetail)
        {
            // The returned object always carries the Empty pair when conversion fails, never null.
            var audbleEarScreeningType = new EarScreeningStateType
            {
                id = _pathToAudble[JalrovexTestResultDetail.Empty].earScreeningStateId,
                Value = _pathToAudble[JalrovexTestResultDetail.Empty].earScreeningStateValue
            };

            // A null input and a detail with no entry take the same path, so the caller cannot
            // tell them apart from the result.
            if (!audiologyTestResultDetail.HasValue || !_pathToAudble.ContainsKey(audiologyTestResultDetail.Value))
            {
                return (false, audbleEarScreeningType);
            }

            // For example, Referred produces true with Item114 and Refer.
            audbleEarScreeningType.id = _pathToAudble[audiologyTestResultDetail.Value].earScreeningStateId;
            audbleEarScreeningType.Value = _pathToAudble[audiologyTestResultDetail.Value].earScreeningStateValue;
            return (true, audbleEarScreeningType);
        }
    }
}
