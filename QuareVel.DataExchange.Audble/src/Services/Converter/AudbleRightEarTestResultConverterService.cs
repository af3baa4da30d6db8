using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
/// <summary>
/// Converts a local audiology result into the right-ear code pair of the exchange format. Many
/// local results collapse into four codes.
/// </summary>
internal class AudbleRightEarTestResultConverterService : IConvertAudbleRightEarTestResultService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    /// <summary>
    /// The NotTested entry also serves as the fallback value, so removing it would make every
    /// call throw when the default is built.
    /// </summary>
    private readonly Dictionary<AudiologyTestResult, (RightTestResultId, RightTestResultValue)> _pathToAudble = new()
                                                                                                                {
                                                                                                                    { AudiologyTestResult.NotTested, (RightTestResultId.Item50, RightTestResultValue.Empty) },
                                                                                                                    { AudiologyTestResult.Incomplete, (RightTestResultId.Item52, RightTestResultValue.Incomplete) },
                                                                                                                    { AudiologyTestResult.Refer, (RightTestResultId.Item53, RightTestResultValue.Refer) },
                                                                                                                    { AudiologyTestResult.Pass, (RightTestResultId.Item54, RightTestResultValue.Pass) },
                                                                                                                };

    public (bool, RightTestResultType) TryConvert(AudiologyTestResult? pathAudiologyTestResult)
    {
        // The default is read from the NotTested entry rather than hard-coded, so a failed
        // conversion yields the same pair as an explicit NotTested (Item50 / Empty).
        var audbleRightTestResult = new RightTestResultType
                                    {
                                        id    = _pathToAudble[AudiologyTestResult.NotTested].Item1,
                                        Value = _pathToAudble[AudiologyTestResult.NotTested].Item2
                                    };

        // On a null or unmapped result this returns false with the Empty pair. Callers must check
        // the flag to tell a failure apart from a real NotTested.
        if (!pathAudiologyTestResult.HasValue || !_pathToAudble.ContainsKey(pathAudiologyTestResult.Value))
        {
            return (false, audbleRightTestResult);
        }

        audbleRightTestResult.id    = _pathToAudble[pathAudiologyTestResult.Value].Item1;
        audbleRightTestResult.Value = _pathToAudble[pathAudiologyTestResult.Value].Item2;

        return (true, audbleRightTestResult);
    }
}
