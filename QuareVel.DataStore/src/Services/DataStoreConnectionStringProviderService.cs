/*
 * Reads and writes connection strings on connection information entries, using RSA under a key
 * obtained for a fixed key container name. Get decrypts only entries that are flagged protected
 * and have a non-empty string. Set encrypts by default and keeps the flag in step with the stored
 * form, so a value written by Set comes back as plain text from Get.
 */
using QuareVel.DataStore.Contracts.Model;
using QuareVel.DataStore.Contracts.Services;
using QuareVel.Encryption.Rsa.Contracts.Services;

namespace QuareVel.DataStore.Services;

internal class DataStoreConnectionStringProviderService : IProvideDataStoreConnectionStringService
{
    private readonly IProvideRsaEncryptionService _asymmetricEncryptionService;
    private readonly IProvideRsaEncryptionKeyService _asymmetricEncryptionKeyProviderService;
    /// <summary>
    /// Both encryption and decryption pass this same name to the key service, so both directions
    /// use the same key.
    /// </summary>
    private readonly string _container = "A5547E60-DCA2-4849-8338-D576EF1D3C7B";

    public DataStoreConnectionStringProviderService(IProvideRsaEncryptionService asymmetricEncryptionService, IProvideRsaEncryptionKeyService asymmetricEncryptionKeyProviderService)
    {
        _asymmetricEncryptionService = asymmetricEncryptionService ?? throw new ArgumentNullException(nameof(asymmetricEncryptionService));
        _asymmetricEncryptionKeyProviderService = asymmetricEncryptionKeyProviderService ?? throw new ArgumentNullException(nameof(asymmetricEncryptionKeyProviderService));
    }

    public string Get(DataStoreConnectionInformation dataStoreConnectionInformation)
    {
        // A null or empty string is returned as is even when flagged protected, because there is
        // nothing to decrypt. Unprotected entries also pass through unchanged.
        return dataStoreConnectionInformation.IsProtected && !string.IsNullOrEmpty(dataStoreConnectionInformation.ConnectionString) 
            ? GetUnprotected(dataStoreConnectionInformation.ConnectionString) 
            : dataStoreConnectionInformation.ConnectionString;
    }

    /// <summary>
    /// With encrypt set, the plain text is stored encrypted and the entry is marked protected.
    /// Without it, the plain text is stored and the protected flag is cleared.
    /// </summary>
    public void Set(DataStoreConnectionInformation dataStoreConnectionInformation, string plainTextConnectionString, bool encrypt = true)
    {
        if (encrypt)
        {
            dataStoreConnectionInformation.ConnectionString = GetProtected(plainTextConnectionString);
            dataStoreConnectionInformation.IsProtected = true;
        }
        else
        {
            dataStoreConnectionInformation.ConnectionString = plainTextConnectionString;
            dataStoreConnectionInformation.IsProtected = false;
        }
    }
        
    /// <summary>
    /// Expects the Base64 text produced by GetProtected with the key of the same container.
    /// </summary>
    private string GetUnprotected(string databaseConnectionString)
    {
        var keyContainerCspParameters = _asymmetricEncryptionKeyProviderService.Get(_container);
        var plainText = _asymmetricEncryptionService.DecryptBase64ToString(databaseConnectionString, keyContainerCspParameters);

        return plainText;
    }

    /// <summary>
    /// Produces the Base64 ciphertext that Get later passes to GetUnprotected.
    /// </summary>
    private string GetProtected(string databaseConnectionString)
    {
        var keyContainerCspParameters = _asymmetricEncryptionKeyProviderService.Get(_container);
        var protectedValue = _asymmetricEncryptionService.EncryptStringToBase64(databaseConnectionString, keyContainerCspParameters);

        return protectedValue;
    }
}
