/*
 * Each call creates a new Autofac container with the logging, assembly, common JSON, BSON, JSON
 * and XML serialization registrations and returns its resolver. The test classes call it from a
 * field initializer, and xUnit makes a new class instance for every test, so no container is
 * shared between tests.
 */
using System.IO;
using QuareVel.Assembly;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.Serialization.Bson;
using QuareVel.Serialization.Json;
using QuareVel.Serialization.Json.Common;
using QuareVel.Serialization.Xml;

namespace QuareVel.Serialization.Tests;

/// <summary>
/// Builds the container with the registrations, in the order, that the application's bootstrap uses.
/// </summary>
internal static class SerializationContainer
{
    public static ITypeResolverService Build()
    {
        // The same Guid goes to the container and to the logger registration.
        var factoryDefaultSettings = Guid.NewGuid();
        var typeManagementService = new AutofacTypeManagementService(factoryDefaultSettings);
        // The container is registered as ITypeRegistrationService, so registration code and
        // services can resolve it.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // The log file path in the temp folder is the same for every run and every container.
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, factoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.Serialization.Tests.log"));
        DependencyRegistrationAssemblyServices.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationCommon.RegisterServices(typeManagementService);
        DependencyRegistrationBsonSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationXmlSerializationServices.RegisterServices(typeManagementService);
        return typeManagementService.RegistrationComplete();
    }
}
