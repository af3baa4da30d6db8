/*
 * Registers the Rijndael cipher service and its key provider with the container; a null
 * registration service throws ArgumentNullException before anything is registered.
 */
using QuareVel.Encryption.Aes.Contracts.Services;
using QuareVel.Encryption.Aes.Rijndael.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Encryption.Aes.Rijndael;

public static class DependencyRegistrationEncryptionAesRijndael
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        // The cipher service keeps no state of its own, so one instance per lifetime scope is
        // enough; key and IV come from the provider registered next.
        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvideRijndaelEncryptionService, RijndaelEncryptionService>();

        // One key for the whole run, so what one service encrypts another can decrypt.
        typeRegistrationService
            .TryRegisterTypeAsSingleton<IProvideRijndaelEncryptionKeyService, RijndaelEncryptionKeyProviderService>();
    }
}
