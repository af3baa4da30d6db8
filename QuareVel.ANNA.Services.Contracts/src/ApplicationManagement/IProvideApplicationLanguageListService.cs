namespace QuareVel.ANNA.Services.Contracts.ApplicationManagement;

/// <summary>
/// Lists the languages the application offers for its user interface.
/// </summary>
public interface IProvideApplicationLanguageListService
{
    IEnumerable<(string code, string nativeName)> Get();
}
