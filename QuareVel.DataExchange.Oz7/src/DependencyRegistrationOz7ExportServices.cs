/*
 * Registers the OZ7 export services in the dependency container, each with lifetime-scope
 * registration: the preset executor, the export service, the DTO-to-record converter and the
 * binary stream writer for Oz7Record. Only the preset executor is registered under a key, so it is
 * resolved through Signatures.DataExchangeOz7.
 */
using QuareVel.DataExchange.Oz7.Contracts.Services;
using QuareVel.DataExchange.Oz7.Model;
using QuareVel.DataExchange.Oz7.Services;
using QuareVel.DataExchange.Oz7.Services.Converter;
using QuareVel.DataExchange.Oz7.Services.Exporter;
using QuareVel.DataExchangeManagement.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.DataExchange.Oz7;

public static class DependencyRegistrationOz7ExportServices
{
    public static void Register(ITypeRegistrationService typeRegistrationService)
    {
        // Checked first so a null service fails with an ArgumentNullException before any
        // registration is attempted.
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Keyed by Signatures.DataExchangeOz7, so this executor is looked up by that signature
        // rather than as a plain IExecuteDataExchangePresetService.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IExecuteDataExchangePresetService, Oz7ExecuteDataExchangePresetService>(
            key: Signatures.DataExchangeOz7);

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideOz7ExportService, Oz7ExportService>();

        typeRegistrationService.TryRegisterTypeAsLifetimeScope<IConvertDtoOz7ExportDataToOz7RecordService, DtoOz7ExportDataToOz7RecordConverterService>();

        // Supplies the writer that turns Oz7Record entities into binary stream output.
        typeRegistrationService.TryRegisterTypeAsLifetimeScope<QuareVel.DataExchange.Contracts.Services.Stream.IProvideBinaryEntityWriterService<Oz7Record>, ProvideOz7StreamWriterService>();
    }
}
