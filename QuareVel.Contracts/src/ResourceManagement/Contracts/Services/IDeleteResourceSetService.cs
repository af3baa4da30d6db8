/*
 * Contract for deleting a named resource set either across all cultures or for one CultureInfo.
 * Each has a synchronous form and a cancellable async form, and all of them return a bool and a
 * nullable Guid.
 */
using System.Globalization;

namespace QuareVel.ResourceManagement.Contracts.Services;

public interface IDeleteResourceSetService
{
    (bool, Guid?) DeleteResourceSetAllCultures(string resourceName);

    Task<(bool, Guid?)> DeleteResourceSetAllCulturesAsync(string resourceName, CancellationToken cancellationToken);
    
    (bool, Guid?) DeleteResourceSetByCulture(string resourceName, CultureInfo cultureInfo);

    Task<(bool, Guid?)> DeleteResourceSetByCultureAsync(string resourceName, CultureInfo cultureInfo, CancellationToken cancellationToken);
}
