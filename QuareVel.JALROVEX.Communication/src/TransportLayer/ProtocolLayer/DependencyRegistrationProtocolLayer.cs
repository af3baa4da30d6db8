/*
 * Maps the protocol layer's seven contract interfaces to their implementations in the given type
 * registration service. Once mapped, callers that know only the contracts can resolve package
 * creation, response, logging, validation and raw-data adjustment services. Register is the single
 * entry point and rejects a null registration service before any mapping is made, so a null
 * argument leaves nothing half-registered.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Dump;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Package;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Validation;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Converter;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Dump;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Package;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Validation;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer;

internal static class DependencyRegistrationProtocolLayer
{
    /// <summary>
    /// Reached from the communication module's RegisterServices with the same registration service
    /// instance; being internal, it is not callable from outside this assembly.
    /// </summary>
    internal static void Register(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService == null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // Each line names the contract type first and the implementing class second; a new
        // protocol service is added by a line of the same form.
        typeRegistrationService.TryRegisterTypeAsPerDependency<ICreateCommunicationRawDataService, CommunicationRawDataPackageCreateService>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<ICreateBinaryBlockDataPackageService, BinaryBlockDataPackageCreationService>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<ICreateBinaryBlockResponsePackageService, BinaryBlockResponseDataPackageCreationService>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<ICreateBinaryDataPackageFromDeviceCommandService, BinaryBlockDataPackageFromDeviceCommandCreationService>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<ILogBinaryDataPackageService, LogBinaryDataPackageService>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<IBinaryBlockDataPackageValidateService, BinaryBlockDataPackageValidationService>();
        typeRegistrationService.TryRegisterTypeAsPerDependency<IAdjustProtocolRawDataService, ProtocolRawDataAdjustmentService>();
    }
}
