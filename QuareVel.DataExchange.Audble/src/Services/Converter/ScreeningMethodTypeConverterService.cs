/*
 * Converts a nullable local screening method, which may combine several bits, into the exchange
 * format's method id and value pair. A read-only map holds the four target pairs. TryConvert
 * builds a fresh Item210 / Empty result on each call, tests the input against fixed keys in a set
 * order, and copies the pair of the first branch that matches.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr;
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
/// <summary>
/// Converts a flags-style local screening method into the exchange format's single method code.
/// </summary>
internal class ScreeningMethodTypeConverterService : IConvertScreeningMethodTypeService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    /// <summary>
    /// TryConvert only looks up this map with constant keys and never with the input itself, so an
    /// unlisted input cannot throw here. Removing an entry would make its own branch throw once
    /// that branch is taken.
    /// </summary>
    private readonly Dictionary<AlgoScreeningMethod, (ScreeningMethodId, ScreeningMethodValue)> _pathToAudbleMap = new()
                                                                                                                   {
                                                                                                                       { AlgoScreeningMethod.SRSSM_LEFT, (ScreeningMethodId.Item211, ScreeningMethodValue.LeftOnly) },
                                                                                                                       { AlgoScreeningMethod.SRSSM_RIGHT, (ScreeningMethodId.Item212, ScreeningMethodValue.RightOnly) },
                                                                                                                       { AlgoScreeningMethod.SRSSM_SEQN, (ScreeningMethodId.Item213, ScreeningMethodValue.LeftRightSequentialy) },
                                                                                                                       { AlgoScreeningMethod.SRSSM_SIMUL, (ScreeningMethodId.Item214, ScreeningMethodValue.LeftRightSimultaneous) }
                                                                                                                   };

    /// <summary>
    /// Null returns false with Item210 / Empty. Any non-null value returns true, even if no branch
    /// matched and the result is still Empty.
    /// </summary>
    public (bool, ScreeningMethodType) TryConvert(AlgoScreeningMethod? pathScreeningMethod)
    {
        // Each call creates a new result object, so results handed to different callers are never
        // the same instance.
        var audbleScreeningMethodType = new ScreeningMethodType
                                        {
                                            id    = ScreeningMethodId.Item210,
                                            Value = ScreeningMethodValue.Empty
                                        };

        if (!pathScreeningMethod.HasValue)
        {
            return (false, audbleScreeningMethodType);
        }

        // The branch order sets precedence. Any value containing the LeftRightSimultaneous bit
        // wins before the other checks run.
        if (pathScreeningMethod.Value.HasFlag(AlgoScreeningMethod.SRSSM_SIMUL))
        {
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_SIMUL].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_SIMUL].Item2;
        }
        else if (pathScreeningMethod.Value == AlgoScreeningMethod.SRSSM_SEQN)
        {
            // This check uses equality, not HasFlag, so a value that carries the sequential bit
            // plus any other bit skips this branch and falls through to the left and right checks.
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_SEQN].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_SEQN].Item2;
        }
        else if (pathScreeningMethod.Value.HasFlag(AlgoScreeningMethod.SRSSM_LEFT))
        {
            // Left is tested before right, so a value with both bits set that is not exactly
            // SRSSM_SEQN and lacks the simultaneous bit becomes LeftOnly.
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_LEFT].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_LEFT].Item2;
        }
        else if (pathScreeningMethod.Value.HasFlag(AlgoScreeningMethod.SRSSM_RIGHT))
        {
            // Reached only when none of the simultaneous, exact-sequential or left checks matched.
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_RIGHT].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.SRSSM_RIGHT].Item2;
        }

        return (true, audbleScreeningMethodType);
    }
}
