using System.Globalization;

namespace QuareVel.ANNA.UserInterface.Contracts.Application.Services;

public interface IProvideModuleNameUserInterfaceStringService
{
    /// <summary>
    /// The menu caption of the module, in the given culture or the current UI culture.
    /// </summary>
    string GetUserInterfaceStringByModuleName(string moduleName, CultureInfo? cultureInfo = null);
}
