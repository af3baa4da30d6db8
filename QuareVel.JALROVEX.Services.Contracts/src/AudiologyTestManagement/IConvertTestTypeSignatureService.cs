namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement;

using QuareVel.JALROVEX.Model.FlashData;

/// <summary>
/// Provides an interface retrieving test type signatures.
/// </summary>
public interface IConvertTestTypeSignatureService
{
    /// <summary>
    /// Gets the test type signature for the provided <paramref name="flashDataRecordIdentifier"/>.
    /// </summary>
    /// <param name="flashDataRecordIdentifier">The test type.</param>
    Guid? Convert(FlashDataRecordIdentifier flashDataRecordIdentifier);
}
