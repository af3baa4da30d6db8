/*
 * Maps an ABR stimulus level in dB nHL to an Audble screening application id and value pair, with
 * a success flag. Only the exact levels 25, 30, 35 and 40 are recognised. Null, or any other
 * number such as 32, yields the Item190/Empty pair with a false flag. The result is created with
 * that default and overwritten only when the dictionary holds the level.
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter;

#pragma warning disable CA1812 // Avoid uninstantiated internal classes
internal class AudbleScreeningApplicationTypeConverterService : IConvertAudbleScreeningApplicationTypeService
#pragma warning restore CA1812 // Avoid uninstantiated internal classes
{
    /// <summary>
    /// Keys are exact integer levels, not ranges, so 27 is not rounded to 25 or 30 and falls
    /// through to the Empty default.
    /// </summary>
    private readonly Dictionary<int, (ScreeningApplicationId, ScreeningApplicationValue)> _screeningApplicationTypes = new()
                                                                                                                      {
                                                                                                                          { 25, (ScreeningApplicationId.Item191, ScreeningApplicationValue.Amplitude25dBnHL) },
                                                                                                                          { 30, (ScreeningApplicationId.Item192, ScreeningApplicationValue.Amplitude30dBnHL) },
                                                                                                                          { 35, (ScreeningApplicationId.Item193, ScreeningApplicationValue.Amplitude35dBnHL) },
                                                                                                                          { 40, (ScreeningApplicationId.Item194, ScreeningApplicationValue.Amplitude40dBnHL) }
                                                                                                                      };

    public (bool, ScreeningApplicationType) TryConvert(int? abrStimulusLevel)
    {
        var audbleScreeningApplicationType = new ScreeningApplicationType
                                             {
                                                 id    = ScreeningApplicationId.Item190,
                                                 Value = ScreeningApplicationValue.Empty
                                             };

        // The null check must come before Value is read, and ContainsKey guards the indexer below
        // from KeyNotFoundException on unlisted levels.
        if (!abrStimulusLevel.HasValue || !_screeningApplicationTypes.ContainsKey(abrStimulusLevel.Value))
        {
            return (false, audbleScreeningApplicationType);
        }

        // For example, a level of 35 sets Item193/Amplitude35dBnHL and returns true.
        audbleScreeningApplicationType.id    = _screeningApplicationTypes[abrStimulusLevel.Value].Item1;
        audbleScreeningApplicationType.Value = _screeningApplicationTypes[abrStimulusLevel.Value].Item2;

        return (true, audbleScreeningApplicationType);
    }
}
