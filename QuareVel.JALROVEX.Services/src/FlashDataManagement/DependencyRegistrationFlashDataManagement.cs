/*
 * Registers the flash data management services with the type registration service. Internal
 * services go first, then the downloaded result-set filter, then the raw data serializer and
 * deserializer. Every registration here uses lifetime-scope lifetime, and the serializer and
 * deserializer share one key.
 */
using QuareVel.JALROVEX.Services.Contracts.DataExchange;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;
using QuareVel.JALROVEX.Services.FlashDataManagement.Internal;
using QuareVel.JALROVEX.Services.PatientManagement;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.JALROVEX.Services.FlashDataManagement
{
    public static class DependencyRegistrationFlashDataManagement
    {
        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            // The guard comes before any registration, so a null argument fails with a clear
            // argument error instead of failing inside the internal registration call.
            if (typeRegistrationService is null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            DependencyInjectionInternalServices.Register(typeRegistrationService);

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IFilterDownloadedDataExchangeResultSetService, DefaultPatientNoFilterDownloadedDataExchangeResultSetService>();

            typeRegistrationService.TryRegisterTypeAsLifetimeScope<ISerializeDeviceRawDataService, DeviceRawDataSerializationService>(Signatures.SerializerPathFlashDataWithTestDetails);
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<IDeserializeDeviceRawDataService, DeviceRawDataDeserializationService>(Signatures.SerializerPathFlashDataWithTestDetails);
            // The deserializer is registered again under its own concrete type and without a key,
            // so it can be resolved directly as well as through the keyed interface.
            typeRegistrationService.TryRegisterTypeAsLifetimeScope<DeviceRawDataDeserializationService, DeviceRawDataDeserializationService>();
        }
    }
}
