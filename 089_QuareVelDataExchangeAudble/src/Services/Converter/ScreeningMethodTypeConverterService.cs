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
    private readonly Dictionary<AlgoScreeningMethod, (ScreeningMethodId, ScreeningMethodValue)> _pathToAudbleMap = new()
                                                                                                                   {
                                                                                                                       { AlgoScreeningMethod.LeftOnly, (ScreeningMethodId.Item211, ScreeningMethodValue.LeftOnly) },
                                                                                                                       { AlgoScreeningMethod.RightOnly, (ScreeningMethodId.Item212, ScreeningMethodValue.RightOnly) },
                                                                                                                       { AlgoScreeningMethod.LeftRightSequential, (ScreeningMethodId.Item213, ScreeningMethodValue.LeftRightSequentialy) },
                                                                                                                       { AlgoScreeningMethod.LeftRightSimultaneous, (ScreeningMethodId.Item214, ScreeningMethodValue.LeftRightSimultaneous) }
                                                                                                                   };

    /// <summary>
    /// Null returns false with Item210 / Empty. Any non-null value returns true, even if no branch
    /// matched and the result is still Empty.
    /// </summary>
    public (bool, ScreeningMethodType) TryConvert(AlgoScreeningMethod? pathScreeningMethod)
    {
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
        if (pathScreeningMethod.Value.HasFlag(AlgoScreeningMethod.LeftRightSimultaneous))
        {
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.LeftRightSimultaneous].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.LeftRightSimultaneous].Item2;
        }
        else if (pathScreeningMethod.Value == AlgoScreeningMethod.LeftRightSequential)
        {
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.LeftRightSequential].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.LeftRightSequential].Item2;
        }
        else if (pathScreeningMethod.Value.HasFlag(AlgoScreeningMethod.LeftOnly))
        {
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.LeftOnly].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.LeftOnly].Item2;
        }
        else if (pathScreeningMethod.Value.HasFlag(AlgoScreeningMethod.RightOnly))
        {
            audbleScreeningMethodType.id    = _pathToAudbleMap[AlgoScreeningMethod.RightOnly].Item1;
            audbleScreeningMethodType.Value = _pathToAudbleMap[AlgoScreeningMethod.RightOnly].Item2;
        }

        return (true, audbleScreeningMethodType);
    }
}
