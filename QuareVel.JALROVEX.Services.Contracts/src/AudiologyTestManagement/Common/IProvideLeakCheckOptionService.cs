namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Common;

/// <summary>
/// Provides an interface providing localized names for the leak check type.
/// </summary>
public interface IProvideLeakCheckOptionService
{
    /// <summary>
    /// Gets the leak check type name.
    /// </summary>
    /// <param name="leakCheckValue">The leak check value.</param>
    string GetLeakCheckTypeName(int? leakCheckValue);
}
