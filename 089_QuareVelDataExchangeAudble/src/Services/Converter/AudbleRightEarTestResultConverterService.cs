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
    /// The Undetermined entry also serves as the fallback value, so removing it would make every
    /// call throw when the default is built. DpoaeOnly, AbrOrTeoaeOrDpoae and AbrOnly all map to
    /// Incomplete.
    /// </summary>
    private readonly Dictionary<AudiologyTestResult, (RightTestResultId, RightTestResultValue)> _pathToAudble = new()
                                                                                                                {
                                                                                                                    { AudiologyTestResult.Undetermined, (RightTestResultId.Item50, RightTestResultValue.Empty) },
                                                                                                                    { AudiologyTestResult.DpoaeOnly, (RightTestResultId.Item52, RightTestResultValue.Incomplete) },
                                                                                                                    { AudiologyTestResult.AbrOrTeoaeOrDpoae, (RightTestResultId.Item52, RightTestResultValue.Incomplete) },
                                                                                                                    { AudiologyTestResult.AbrOnly, (RightTestResultId.Item52, RightTestResultValue.Incomplete) },
                                                                                                                    { AudiologyTestResult.Refer, (RightTestResultId.Item53, RightTestResultValue.Refer) },
                                                                                                                    { AudiologyTestResult.ReferTeoaeDpoae, (RightTestResultId.Item53, RightTestResultValue.Refer) },
                                                                                                                    { AudiologyTestResult.Pass, (RightTestResultId.Item54, RightTestResultValue.Pass) },
                                                                                                                    { AudiologyTestResult.PassTeoaeDpoae, (RightTestResultId.Item54, RightTestResultValue.Pass) }
                                                                                                                };

    public (bool, RightTestResultType) TryConvert(AudiologyTestResult? pathAudiologyTestResult)
    {
        // The default is read from the Undetermined entry rather than hard-coded, so a failed
        // conversion yields the same pair as an explicit Undetermined (Item50 / Empty).
        var audbleRightTestResult = new RightTestResultType
                                    {
                                        id    = _pathToAudble[AudiologyTestResult.Undetermined].Item1,
                                        Value = _pathToAudble[AudiologyTestResult.Undetermined].Item2
                                    };

        // On a null or unmapped result this returns false with the Empty pair. Callers must check
        // the flag to tell a failure apart from a real Undetermined.
        if (!pathAudiologyTestResult.HasValue || !_pathToAudble.ContainsKey(pathAudiologyTestResult.Value))
        {
            return (false, audbleRightTestResult);
        }

        audbleRightTestResult.id    = _pathToAudble[pathAudiologyTestResult.Value].Item1;
        audbleRightTestResult.Value = _pathToAudble[pathAudiologyTestResult.Value].Item2;

        return (true, audbleRightTestResult);
    }
}
