/*
 * Builds CspParameters that name a key container in the machine key store and makes sure an RSA
 * key exists there. Get creates the parameters and calls Save, which opens a provider with
 * persistence on, so the key is generated or reused and then kept after disposal. Delete opens the
 * same container with persistence off and clears it, so the stored key is removed.
 */
using System.Security.Cryptography;
using QuareVel.Encryption.Rsa.Contracts.Services;

namespace QuareVel.Encryption.Rsa.Services;

internal sealed class RsaEncryptionKeyProviderService : IProvideRsaEncryptionKeyService
{
    public CspParameters Get(string containerName)
    {
        if (string.IsNullOrEmpty(containerName))
        {
            throw new ArgumentNullException(nameof(containerName));
        }

        if (string.IsNullOrWhiteSpace(containerName))
        {
            throw new ArgumentNullException(nameof(containerName));
        }

        // UseMachineKeyStore puts the container in the machine-wide store instead of the current
        // user's profile, so the container name refers to the same key for every account on the
        // host.
        var cspParameters = new CspParameters
        {
            KeyContainerName = containerName,
            Flags = CspProviderFlags.UseMachineKeyStore
        };

        Save(cspParameters);

        return cspParameters;
    }

    public void Save(CspParameters cspParameters)
    {
        if (cspParameters is null)
        {
            throw new ArgumentNullException(nameof(cspParameters));
        }

        if (string.IsNullOrEmpty(cspParameters.KeyContainerName))
        {
            throw new ArgumentOutOfRangeException(nameof(cspParameters.KeyContainerName));
        }

        if (string.IsNullOrWhiteSpace(cspParameters.KeyContainerName))
        {
            throw new ArgumentOutOfRangeException(nameof(cspParameters.KeyContainerName));
        }

        // Building the provider is the whole effect. With PersistKeyInCsp true, disposing it at
        // the end of the method leaves the key stored in the container.
        using var rsa = new RSACryptoServiceProvider(cspParameters)
        {
            PersistKeyInCsp = true
        };
    }

    public void Delete(CspParameters cspParameters)
    {
        using var rsa = new RSACryptoServiceProvider(cspParameters)
        {
            PersistKeyInCsp = false
        };

        rsa.Clear();
    }
}
