/*
 * Exercises the zip services from one container built with two registration callbacks. It covers
 * building an archive in memory and reading it back from a file, the creation service's rules for
 * empty archives, duplicate and blank names and Reset, and raw-data compression. It also checks
 * two encrypted archive variants, opened directly with SharpZipLib's ZipFile. Each test builds and
 * disposes its own container, so entries added in one test never reach another.
 */
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using QuareVel.Compression.Zip;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Compression.Zip.SharpZipLib;
using QuareVel.IoC.Contracts.Services;
using Xunit;

namespace QuareVel.Compression.Tests;

public class ZipTests
{
    /// <summary>
    /// "newborn hearing screening " is 26 characters, repeated 50 times to give 1300 bytes of
    /// repetitive text that compresses well, which the raw-data length check relies on.
    /// </summary>
    private static readonly byte[] Content = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("newborn hearing screening ", 50)));

    /// <summary>
    /// Registers both zip modules in the order given; every test here resolves its services from
    /// this combined container.
    /// </summary>
    private static ITypeResolverService BuildContainer() => Container.Build(
        DependencyRegistrationCompressionZipServices.RegisterServices,
        DependencyRegistrationZipSharpZipLibCompressionServices.RegisterServices);

    [Fact]
    public void CreatedArchiveIsReadBackFromFile()
    {
        using var resolver = BuildContainer();
        var creationService = resolver.Resolve<ICreateZipArchiveService>();
        creationService.AddFile("data/test.dat", Content);
        // GetTempFileName creates an empty file on disk, and the finally block deletes it even
        // when an assertion fails.
        var fileName = Path.GetTempFileName();
        try
        {
            File.WriteAllBytes(fileName, creationService.GetArchive());
            var archiveService = resolver.Resolve<IProvideZipArchiveService>();
            // Load reads from a path, so the archive has to be written to disk first; the using
            // declaration releases the loaded archive at the end of the try block, before the file
            // is deleted.
            using var archive = archiveService.Load(fileName);

            Assert.Equal(new[] { "data/test.dat" }, archiveService.GetFilesNames(archive));
            Assert.Equal(Content, archiveService.GetBinary(archive, "data/test.dat"));
            // Asking for a name that is not in the archive yields null rather than an exception.
            Assert.Null(archiveService.GetBinary(archive, "missing.dat"));
        }
        finally
        {
            File.Delete(fileName);
        }
    }

    [Fact]
    public void ArchiveRulesForEmptyDuplicateAndReset()
    {
        using var resolver = BuildContainer();
        var creationService = resolver.Resolve<ICreateZipArchiveService>();
        // With no entries, GetArchive returns an empty array, not an empty zip structure.
        Assert.Empty(creationService.GetArchive());

        creationService.AddFile("a.dat", Content);
        // A name that is already present throws ArgumentException, while a whitespace-only name
        // throws ArgumentNullException instead.
        Assert.Throws<ArgumentException>(() => creationService.AddFile("a.dat", Content));
        Assert.Throws<ArgumentNullException>(() => creationService.AddFile(" ", Content));

        // Reset drops the added entries, so the next GetArchive is empty again.
        creationService.Reset();
        Assert.Empty(creationService.GetArchive());
    }

    [Fact]
    public async Task RawDataRoundTripsAndCorruptDataFails()
    {
        using var resolver = BuildContainer();
        var compressed = resolver.Resolve<IProvideZipCompressionService>().Compress(Content);
        var decompressionService = resolver.Resolve<IProvideZipDecompressionService>();

        // Output shorter than the input shows the data was really compressed.
        Assert.True(compressed.Length < Content.Length);
        Assert.Equal(Content, decompressionService.Uncompress(compressed));
        Assert.Equal(Content, await decompressionService.UncompressAsync(compressed, CancellationToken.None));
        // Ten arbitrary bytes are not a valid stream; ThrowsAny accepts any
        // SystemException-derived type instead of one exact exception.
        Assert.ThrowsAny<SystemException>(() => decompressionService.Uncompress(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }));
    }

    [Fact]
    public async Task EnhancedArchiveIsClassicEncryptedWithItsPassword()
    {
        using var resolver = BuildContainer();
        var creationService = resolver.Resolve<ICreateEnhancedZipArchiveService>();
        creationService.AddFile("install.sh", Content);
        // The password is set after the file was added, and the entry is still encrypted with it
        // when GetArchiveAsync builds the archive.
        creationService.SetPassword("pass");

        using var zipFile = new ZipFile(new MemoryStream(await creationService.GetArchiveAsync(CancellationToken.None)));
        var entry = zipFile.GetEntry("install.sh");

        Assert.True(entry.IsCrypted);
        // An encrypted entry with AESKeySize 0 uses classic ZipCrypto encryption, not AES.
        Assert.Equal(0, entry.AESKeySize);
        // Without a password, opening the entry fails; setting Password afterwards on the same
        // ZipFile lets the entry be read.
        Assert.Throws<ZipException>(() => zipFile.GetInputStream(entry));
        zipFile.Password = "pass";
        Assert.Equal(Content, ReadEntry(zipFile, entry));
    }

    [Fact]
    public async Task EaOArchiveIsAes256EncryptedWithTheSecretAndPlainWithout()
    {
        using var resolver = BuildContainer();
        var creationService = resolver.Resolve<ICreateEaOZipArchiveService>();
        var content = new Dictionary<string, byte[]> { ["a.txt"] = Content };

        // GetAsync takes the whole name-to-content map plus an optional secret; with "secret" the
        // entry is AES-256, and ZipFile needs the same value as its Password to read it.
        using (var zipFile = new ZipFile(new MemoryStream(await creationService.GetAsync(content, "secret", CancellationToken.None))) { Password = "secret" })
        {
            var entry = zipFile.GetEntry("a.txt");
            Assert.Equal(256, entry.AESKeySize);
            Assert.Equal(Content, ReadEntry(zipFile, entry));
        }

        // A null secret produces an unencrypted archive that reads without any password.
        using var plainZipFile = new ZipFile(new MemoryStream(await creationService.GetAsync(content, null, CancellationToken.None)));
        Assert.False(plainZipFile.GetEntry("a.txt").IsCrypted);
        Assert.Equal(Content, ReadEntry(plainZipFile, plainZipFile.GetEntry("a.txt")));
    }

    /// <summary>
    /// Reads an entry's whole decompressed content into memory; for an encrypted entry the caller
    /// sets ZipFile.Password first.
    /// </summary>
    private static byte[] ReadEntry(ZipFile zipFile, ZipEntry entry)
    {
        using var output = new MemoryStream();
        zipFile.GetInputStream(entry).CopyTo(output);
        return output.ToArray();
    }
}
