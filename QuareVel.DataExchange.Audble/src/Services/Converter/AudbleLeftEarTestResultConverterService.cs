/*
 * Converts a left-ear audiology test result into the exchange LeftTestResultType, an id paired
 * with a Value. Only the outbound direction is provided. The map holds four results, and NotTested
 * doubles as the fallback. A null or unmapped result therefore returns false together with the
 * NotTested pair of Item30 and Empty.
 */
using System.Collections.Generic;
using audiologytestmanagement = QuareVel.AudiologyTestManagement;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter
{
    internal class AudbleLeftEarTestResultConverterService : IConvertAudbleLeftEarTestResultService
    {
        /// <summary>
        /// NotTested, Incomplete, Refer and Pass each map to their exchange pair.
        /// </summary>
        private readonly Dictionary<audiologytestmanagement.Model.Enums.AudiologyTestResult, (LeftTestResultId leftTestResultId, LeftTestResultValue leftTestResultValue)> _pathToAudble = new Dictionary<audiologytestmanagement.Model.Enums.AudiologyTestResult, (LeftTestResultId leftTestResultId, LeftTestResultValue leftTestResultValue)>
        {
            {
                audiologytestmanagement.Model.Enums.AudiologyTestResult.NotTested,
                (LeftTestResultId.Item30, LeftTestResultValue.Empty)
            },
            {
                audiologytestmanagement.Model.Enums.AudiologyTestResult.Incomplete,
                (LeftTestResultId.Item32, LeftTestResultValue.Incomplete)
            },
            {
                audiologytestmanagement.Model.Enums.AudiologyTestResult.Refer,
                (LeftTestResultId.Item33, LeftTestResultValue.Refer)
            },
            {
                audiologytestmanagement.Model.Enums.AudiologyTestResult.Pass,
                (LeftTestResultId.Item34, LeftTestResultValue.Pass)
            },
        };

        public (bool, LeftTestResultType) TryConvert(audiologytestmanagement.Model.Enums.AudiologyTestResult? pathAudiologyTestResult)
        {
            // NotTested is read from the map before any check, so removing that entry makes every
            // call throw KeyNotFoundException, even for null input.
            var audbleLeftTestResultType = new LeftTestResultType
            {
                id = _pathToAudble[audiologytestmanagement.Model.Enums.AudiologyTestResult.NotTested].leftTestResultId,
                Value = _pathToAudble[audiologytestmanagement.Model.Enums.AudiologyTestResult.NotTested].leftTestResultValue
            };

            // A result with no map entry is reported with a false flag, not by throwing.
            if (!pathAudiologyTestResult.HasValue || !_pathToAudble.ContainsKey(pathAudiologyTestResult.Value))
            {
                return (false, audbleLeftTestResultType);
            }

            // Refer, for example, yields true with Item33 and Refer. NotTested yields true with
            // the same pair the failure path returns, so only the flag tells them apart.
            audbleLeftTestResultType.id = _pathToAudble[pathAudiologyTestResult.Value].leftTestResultId;
            audbleLeftTestResultType.Value = _pathToAudble[pathAudiologyTestResult.Value].leftTestResultValue;

            return (true, audbleLeftTestResultType);
        }
    }
}
