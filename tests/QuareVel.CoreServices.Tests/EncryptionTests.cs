/*
 * Checks the RSA and Rijndael services built through the shared Container, which registers the
 * logger before each part. The RSA tests create key containers under fresh Guid names, encrypt a
 * string to Base64 and decrypt it with the same or another container, deleting every container in
 * finally blocks. The Rijndael tests take Iv and Key from a key service resolved in the container
 * or in its lifetime scopes. They check round trips, output length, decryption with a wrong key,
 * and the rejection of partial blocks and wrong key sizes.
 */
using System.Security.Cryptography;
using QuareVel.Encryption.Aes.Contracts.Model;
using QuareVel.Encryption.Aes.Contracts.Services;
using QuareVel.Encryption.Aes.Rijndael;
using QuareVel.Encryption.Rsa;
using QuareVel.Encryption.Rsa.Contracts.Services;
using Xunit;

namespace QuareVel.CoreServices.Tests;

public class EncryptionTests
{
    [Fact]
    public void RsaEncryptedStringDecryptsWithTheSameContainer()
    {
        using var resolver = Container.Build(DependencyRegistrationRsaEncryption.RegisterServices);
        var encryptionService = resolver.Resolve<IProvideRsaEncryptionService>();
        var keyService = resolver.Resolve<IProvideRsaEncryptionKeyService>();
        // A new Guid name gives a fresh key container, so a run never reuses a key from an earlier
        // one.
        var cspParameters = keyService.Get(Guid.NewGuid().ToString());

        try
        {
            var encrypted = encryptionService.EncryptStringToBase64("Data Source=db;Password=secret", cspParameters);

            Assert.NotEqual("Data Source=db;Password=secret", encrypted);
            // Getting the key again by its container name yields the same key pair, which is why
            // decryption succeeds.
            Assert.Equal("Data Source=db;Password=secret",
                encryptionService.DecryptBase64ToString(encrypted, keyService.Get(cspParameters.KeyContainerName)));
        }
        finally
        {
            // Deleting the container in finally keeps key containers from piling up when an
            // assertion fails.
            keyService.Delete(cspParameters);
        }
    }

    [Fact]
    public void RsaDecryptionWithAnotherContainersKeyFails()
    {
        using var resolver = Container.Build(DependencyRegistrationRsaEncryption.RegisterServices);
        var encryptionService = resolver.Resolve<IProvideRsaEncryptionService>();
        var keyService = resolver.Resolve<IProvideRsaEncryptionKeyService>();
        var ownKey = keyService.Get(Guid.NewGuid().ToString());
        var otherKey = keyService.Get(Guid.NewGuid().ToString());

        try
        {
            var encrypted = encryptionService.EncryptStringToBase64("secret", ownKey);

            // Windows rejects the padding; Mono may hand back no bytes instead.
            var exception = Record.Exception(() => Assert.NotEqual("secret", encryptionService.DecryptBase64ToString(encrypted, otherKey)));
            // Either outcome passes: a CryptographicException, or no exception with a result that
            // differs from the plaintext. Any other exception fails the test and is shown as the
            // message.
            Assert.True(exception is null or CryptographicException, exception?.ToString());
        }
        finally
        {
            keyService.Delete(ownKey);
            keyService.Delete(otherKey);
        }
    }

    [Fact]
    public void AesPayloadEncryptedInOneScopeDecryptsInAnother()
    {
        using var resolver = Container.Build(DependencyRegistrationEncryptionAesRijndael.RegisterServices);
        // 32 bytes holding the values 0 to 31, which is two full 16-byte blocks.
        var payload = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray();

        // Two separately named scopes each resolve their own key service, yet decryption works, so
        // both scopes get the same Iv and Key.
        var sendingScope = resolver.CreateLifetimeScope("sending");
        var sendingKey = sendingScope.Resolve<IProvideRijndaelEncryptionKeyService>();
        var encrypted = sendingScope.Resolve<IProvideRijndaelEncryptionService>().Encrypt(payload, sendingKey.Iv, sendingKey.Key);

        var receivingScope = resolver.CreateLifetimeScope("receiving");
        var receivingKey = receivingScope.Resolve<IProvideRijndaelEncryptionKeyService>();
        var decrypted = receivingScope.Resolve<IProvideRijndaelEncryptionService>().Decrypt(encrypted, receivingKey.Iv, receivingKey.Key);

        // Equal lengths show that no padding is added: 32 bytes in gives 32 bytes out.
        Assert.Equal(payload.Length, encrypted.Length);
        Assert.NotEqual(payload, encrypted);
        Assert.Equal(payload, decrypted);
    }

    [Fact]
    public void AesDecryptionWithAnotherKeyDoesNotGiveThePayloadBack()
    {
        using var resolver = Container.Build(DependencyRegistrationEncryptionAesRijndael.RegisterServices);
        var encryptionService = resolver.Resolve<IProvideRijndaelEncryptionService>();
        var keyService = resolver.Resolve<IProvideRijndaelEncryptionKeyService>();
        var payload = new byte[16];
        // Inverting every bit gives a key of the same length that differs from the real key in
        // every byte.
        var otherKey = keyService.Key.Select(b => (byte)~b).ToArray();

        var encrypted = encryptionService.Encrypt(payload, keyService.Iv, keyService.Key);

        Assert.NotEqual(payload, encryptionService.Decrypt(encrypted, keyService.Iv, otherKey));
    }

    [Fact]
    public void AesRejectsPartialBlocksAndWrongKeySizes()
    {
        using var resolver = Container.Build(DependencyRegistrationEncryptionAesRijndael.RegisterServices);
        var encryptionService = resolver.Resolve<IProvideRijndaelEncryptionService>();
        var keyService = resolver.Resolve<IProvideRijndaelEncryptionKeyService>();

        // 15 and 17 bytes are not multiples of the 16-byte block, and 5 bytes is not a valid AES
        // key size, so each call throws RijndaelEncryptionException.
        Assert.Throws<RijndaelEncryptionException>(() => encryptionService.Encrypt(new byte[15], keyService.Iv, keyService.Key));
        Assert.Throws<RijndaelEncryptionException>(() => encryptionService.Decrypt(new byte[17], keyService.Iv, keyService.Key));
        Assert.Throws<RijndaelEncryptionException>(() => encryptionService.Encrypt(new byte[16], keyService.Iv, new byte[5]));
    }
}
