/*
 * Builds a dependency container for the tests in a fixed sequence: a new type management service
 * receives the logger, expression, extension, reflection and schema registrations, then the
 * caller's own registrations, and completing registration turns it into the resolver that is
 * returned. Device and DeviceKind are the sample entity that the schema tests map to a table.
 */
using PATH.Database;
using QuareVel.Expressions;
using QuareVel.Extensions;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.Reflection;

namespace QuareVel.Database.Tests;

/// <summary>
/// Builds the container the way the application's bootstrap does: logger and kernel services
/// first, then the schema services and the part under test.
/// </summary>
internal static class Container
{
    public static ITypeResolverService Build(Action<ITypeRegistrationService> registerServices)
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService,
            Path.Combine(Path.GetTempPath(), "QuareVel.Database.Tests.log"));
        DependencyRegistrationExpressions.RegisterServices(typeManagementService);
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        DependencyRegistrationReflection.RegisterServices(typeManagementService);
        DependencyRegistrationPathDatabase.RegisterServices(typeManagementService);
        // The caller's registrations run after the shared ones and before RegistrationComplete,
        // the last point at which this method lets anything be added; the tests dispose the
        // returned resolver.
        registerServices(typeManagementService);

        return typeManagementService.RegistrationComplete();
    }
}

public enum DeviceKind : short { Screener, Diagnostic }

public class Device
{
    public virtual Guid Id { get; set; }
    public virtual string Name { get; set; }
    /// <summary>
    /// Stored under the column name SerialNumber, as the schema service in the command tests maps
    /// it.
    /// </summary>
    public virtual string Serial { get; set; }
    public virtual int? Port { get; set; }
    public virtual DeviceKind Kind { get; set; }
    public virtual DateTime Modified { get; set; }
    /// <summary>
    /// A list property; the command tests expect UseColumn on it to throw ArgumentException.
    /// </summary>
    public virtual List<string> Tags { get; set; }
}
