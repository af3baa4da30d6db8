namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;

/// <summary>
/// Gets an interface providing an service for norm area setup based on the provided test information.
/// </summary>
public interface IProvideTestRelatedAbrNormAreaService
{
    /// <summary>
    /// Gets the <see cref="NormAreaSet"/> based on the given <paramref name="abrQuickTestInformation"/> and the provided <paramref name="jewettMarker"/>.
    /// </summary>
    /// <returns>Null if no norm area could be found.</returns>
    NormAreaSet? GetTestDefinedNormAreaOrDefault(AbrQuickTestInformation abrQuickTestInformation, AbrQuickJewettMarker jewettMarker);
}
