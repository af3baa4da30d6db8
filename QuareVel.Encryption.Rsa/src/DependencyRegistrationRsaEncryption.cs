/*
 * Registers the two RSA services with the dependency container, one for encrypting and decrypting
 * and one for creating, keeping and removing key containers, each with lifetime scope. A null
 * registration service is rejected before anything is registered.
 */
using QuareVel.Encryption.Rsa.Contracts.Services;
using QuareVel.Encryption.Rsa.Services;
using QuareVel.IoC.Contracts.Services;

namespace QuareVel.Encryption.Rsa;

public static class DependencyRegistrationRsaEncryption
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        if (typeRegistrationService is null)
        {
            throw new ArgumentNullException(nameof(typeRegistrationService));
        }

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvideRsaEncryptionService, RsaEncryptionService>();

        typeRegistrationService
            .TryRegisterTypeAsLifetimeScope<IProvideRsaEncryptionKeyService, RsaEncryptionKeyProviderService>();
    }
}
