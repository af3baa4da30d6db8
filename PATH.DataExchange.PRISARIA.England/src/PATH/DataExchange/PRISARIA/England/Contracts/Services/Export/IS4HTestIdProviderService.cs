/*
 * Declares a lookup that maps a Guid to its S4H test id string.
 */
namespace PATH.DataExchange.PRISARIA.England.Contracts.Services.Export;

public interface IS4HTestIdProviderService
{
    string GetS4HTestId(Guid id);
}
