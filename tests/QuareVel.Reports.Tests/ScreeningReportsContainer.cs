/*
 * Builds the container that the report tests resolve from, registering the parts in the
 * bootstrap's order: logging, kernel services, the data layer for the three data stores, business
 * services, then report and sub-report parts. The configurations the reports load are bound to
 * fixed instances through Stored. One private class, whose members all throw
 * NotSupportedException, answers the QR code facilities and data exchange result set contracts. An
 * optional callback can add registrations just before the resolver is made.
 */
using PATH.Database;
using QuareVel.ANNA.DataLayer.Tsql;
using QuareVel.AdoNetCore;
using QuareVel.ANNA.UserInterface.Services;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;
using QuareVel.AdoNetCore.VistaDb;
using QuareVel.AuditTrail.Contracts.Model.Settings;
using QuareVel.AuditTrail.DataAccessLayer;
using QuareVel.Calendar;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Configuration.Services;
using QuareVel.DataAccessLayer.Tsql;
using QuareVel.DataExchange.Contracts.Services.DataExchangeResultSets;
using QuareVel.DataExchange.Model.DataExchangeResultSets;
using QuareVel.DataStore;
using QuareVel.Dto.PatientManagement;
using QuareVel.Encryption.Rsa;
using QuareVel.Expressions;
using QuareVel.Extensions;
using QuareVel.FileSystem.Windows;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.IoC.Contracts.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Log4Net;
using QuareVel.PatientManagement.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.Reflection;
using QuareVel.ScreeningReports;
using QuareVel.Serialization.Json;
using QuareVel.Serialization.Json.Common;
using QuareVel.Settings;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TestViewer.Services;
using QuareVel.TrackingManagement.Model;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.SubReports.WithDevExpress;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;

namespace QuareVel.Reports.Tests;

/// <summary>
/// The container as the application's bootstrap builds it for the reports: the data layer, the
/// business services, the user interface and report parts. The configurations the reports read
/// are given as stored values.
/// </summary>
internal static class ScreeningReportsContainer
{
    public static ITypeResolverService Create(Action<ITypeRegistrationService>? registerMore = null)
    {
        // The container and the logger registration get the same FactoryDefaultSettings signature.
        var typeManagementService = new AutofacTypeManagementService(Signatures.FactoryDefaultSettings);
        // The container is also registered as ITypeRegistrationService, as it is in the bootstrap.
        typeManagementService.TryRegisterExistingSingletonInstance<ITypeRegistrationService>(typeManagementService);
        // The log file goes to the shared temp folder under a fixed name.
        DependencyRegistrationLog4NetLogger.RegisterServices(typeManagementService, Signatures.FactoryDefaultSettings,
            Path.Combine(Path.GetTempPath(), "QuareVel.Reports.Tests.log"));
        DependencyRegistrationCalendar.RegisterServices(typeManagementService);
        DependencyRegistrationRsaEncryption.RegisterServices(typeManagementService);
        DependencyRegistrationExpressions.RegisterServices(typeManagementService);
        DependencyRegistrationExtensions.RegisterServices(typeManagementService);
        DependencyRegistrationWindowsFileSystemServices.RegisterServices(typeManagementService);
        DependencyRegistrationReflection.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationCommon.RegisterServices(typeManagementService);
        DependencyRegistrationJsonSerializationServices.RegisterServices(typeManagementService);
        DependencyRegistrationSettingsServices.RegisterServices(typeManagementService);
        QuareVel.WindowsRegistry.DependencyRegistrationWindowsRegistry.RegisterServices(typeManagementService);
        DependencyRegistrationAuditTrailDataAccessLayer.RegisterServices(typeManagementService);
        DependencyRegistrationsDataStoreServices.RegisterServices(typeManagementService);
        DependencyRegistrationPathDatabase.RegisterServices(typeManagementService);
        // The ADO.NET data layer is registered for the patient-and-tests, configuration and
        // audit-trail stores.
        DataLayerAdoNetRegistrationFactory.RegisterServices(typeManagementService,
            new[] { Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail });
        // The same three stores are registered on the VistaDB signature.
        VistaDbServiceRegistrations.RegisterServices(typeManagementService, Signatures.VistaDb,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        QuareVel.UserInterface.DependencyRegistrationUserInterfaceCommon.RegisterServices(typeManagementService);
        QuareVel.UserInterface.DependencyRegistrationPathUserInterfaceKernel.RegisterReportDependencies(typeManagementService);
        // Besides the three data stores, the T-SQL data access services get the six data exchange
        // signatures.
        DependencyRegistrationDataAccessServiceTsql.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail,
            Signatures.DataExchangeAnnaXimple, Signatures.DataExchangeHiTrackCsv, Signatures.DataExchangeOz7,
            Signatures.DataExchangeZalrorioAudble, Signatures.DataExchangeExcel, Signatures.DataExchangeBavariaSolronor);
        DependencyRegistrationAnnaTsql.RegisterServices(typeManagementService);
        DependencyRegistrationServices.RegisterServices(typeManagementService,
            Signatures.DataStorePatientAndTests, Signatures.DataStoreConfigurations, Signatures.DataStoreAuditTrail);
        DependencyRegistrationScreeningReports.RegisterServices(typeManagementService);
        DependencyRegistrationScreeningReports.RegisterQLinkReports(typeManagementService);
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        DependencyRegistrationSubReports.RegisterSubReports(typeManagementService);
        DependencyRegistrationIxsaRiaServices.Register(typeManagementService);
        QuareVel.Hashing.Md5.DependencyRegistrationMd5Hashing.RegisterServices(typeManagementService);
        // The program registers no device part yet; the Algo3i part deserializes its tests for the reports.
        QuareVel.Algo3i.DependencyRegistrationAlgo3IServices.Register(typeManagementService);
        // The rest of the WPF user interface registration does not load under Mono.
        typeManagementService.TryRegisterTypeAsLifetimeScope<IProvideAudiologyTestResultImageBytesService, ProvideAudiologyTestResultImageBytesService>();

        // The audit trail is turned off for the reports.
        Stored(typeManagementService, new AuditTrailConfigurationSettings { EnableAuditTrail = false });
        // The remaining configurations are default-constructed instances.
        Stored(typeManagementService, new ReportConfiguration());
        Stored(typeManagementService, new CommonSystemConfiguration());
        Stored(typeManagementService, new TrackingSystemConfiguration());
        Stored(typeManagementService, new PatientManagementQrBarCodeConfiguration());
        Stored(typeManagementService, new MedicalRecordNumberConfiguration());
        // The JALROVEX services, which register this one in the program, are not registered here.
        typeManagementService.TryRegisterExistingSingletonInstance<IProvidePatientDemographicsQrCodeFacilitiesService>(new QrCodeFacilities());
        // The data exchange part, which makes result sets for device imports, is not registered here.
        typeManagementService.TryRegisterExistingSingletonInstance<ICreateDataExchangeResultSetService>(new QrCodeFacilities());
        // Runs after all of the above, so the caller's registrations are the last made before the
        // container is completed.
        registerMore?.Invoke(typeManagementService);
        // Registration ends here, and the resolver is returned.
        return typeManagementService.RegistrationComplete();
    }

    /// <summary>
    /// Registers a fixed-values loader for T, binding its constructor parameter named configuration
    /// to the given instance. T must be a class with a parameterless constructor.
    /// </summary>
    private static void Stored<T>(ITypeRegistrationService typeRegistrationService, T configuration) where T : class, new() =>
        typeRegistrationService.TryRegisterTypeWithParametersAsLifetimeScope<ILoadConfigurationService<T>, LoadFixedValuesConfigurationService<T>>(
            new[] { TypeRegistrationParameter.Create("configuration", configuration) });

    /// <summary>
    /// Two separate instances are registered, one for each contract. Every member throws
    /// NotSupportedException, so a report path that calls them fails with that exception.
    /// </summary>
    private sealed class QrCodeFacilities : IProvidePatientDemographicsQrCodeFacilitiesService, ICreateDataExchangeResultSetService
    {
        /// <summary>
        /// Every result set request throws.
        /// </summary>
        public IDataExchangeResultSet Create() => throw new NotSupportedException();
        public byte[] GetBarCodeFormat(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration) => throw new NotSupportedException();
        public string GetQrCodeFormatString(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration) => throw new NotSupportedException();
        public string GetPatientDemographicsQrCodeText(PatientManagementQrBarCodeConfiguration patientQrBarCodeConfiguration, DtoPatientInformation dtoPatientInformation) => throw new NotSupportedException();
        public PatientManagementQrBarCodeConfiguration GetQrBarCodeConfiguration(string qrCodeFormatString, byte[] barCodeFormatValues) => throw new NotSupportedException();
    }
}
