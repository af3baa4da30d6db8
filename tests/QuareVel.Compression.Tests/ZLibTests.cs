/*
 * Checks two zlib-style paths: the zlib services resolved from a container, and the kernel
 * raw-data services resolved by archive type. Each is checked by its header bytes, by a round trip
 * back to the input, and by what it does with corrupt, empty or null input. The first test builds
 * its container through a registration callback and disposes it. The second registers standard
 * services on a type-management service directly and has to call RegistrationComplete before it
 * can resolve anything.
 */
using System.Text;
using ICSharpCode.SharpZipLib;
using QuareVel.Compression.ZLib.Contracts.Services;
using QuareVel.Compression.ZLib.SharpZipLib;
using QuareVel.Extensions.Compression.Services;
using QuareVel.Infrastructure.Archive.Contracts.Model;
using QuareVel.Infrastructure.Archive.Contracts.Services;
using Xunit;
using InfrastructureTypeManagementService = QuareVel.Infrastructure.IoC.Services.AutofacTypeManagementService;

namespace QuareVel.Compression.Tests;

public class ZLibTests
{
    /// <summary>
    /// Repeating an 18-character phrase 40 times gives 720 bytes of very redundant input, so
    /// compression has plenty to remove.
    /// </summary>
    private static readonly byte[] Content = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("flash data record ", 40)));

    [Fact]
    public async Task ZLibDataRoundTripsAndCorruptStreamFails()
    {
        using var resolver = Container.Build(DependencyRegistrationZlibCompressionServices.RegisterServices);
        var compressed = resolver.Resolve<IProvideZLibCompressionService>().Compress(Content);
        var decompressionService = resolver.Resolve<IProvideZLibDecompressionService>();

        // 0x78 is the first zlib header byte for deflate with a 32 KiB window, so the output is a
        // zlib stream and not bare deflate.
        Assert.Equal(0x78, compressed[0]);
        Assert.Equal(Content, decompressionService.Uncompress(compressed));
        Assert.Equal(Content, await decompressionService.UncompressAsync(compressed, CancellationToken.None));

        // Overwriting the header byte breaks the zlib header check, and that failure surfaces as
        // SharpZipBaseException.
        compressed[0] = 0x00;
        Assert.Throws<SharpZipBaseException>(() => decompressionService.Uncompress(compressed));
    }

    [Fact]
    public void KernelZipRawDataRoundTripsAndPassesEmptyDataThrough()
    {
        var typeManagementService = new InfrastructureTypeManagementService();
        DependencyRegistrationCompressionServices.RegisterStandardServices(typeManagementService);
        typeManagementService.RegistrationComplete();
        var compressionService = typeManagementService.Resolve<ICompressRawDataService>(ArchiveType.Zip);
        var uncompressionService = typeManagementService.Resolve<IUncompressRawDataService>(ArchiveType.Zip);

        var compressed = compressionService.Compress(Content);

        // 0x1f 0x8b is the gzip signature, so the raw-data service registered for ArchiveType.Zip
        // produces gzip data.
        Assert.Equal(new byte[] { 0x1f, 0x8b }, compressed.Take(2));
        Assert.Equal(Content, uncompressionService.Uncompress(compressed));
        // Empty input gives empty output, not a header-only stream, and null passed to Uncompress
        // comes back as null.
        Assert.Empty(compressionService.Compress(Array.Empty<byte>()));
        Assert.Null(uncompressionService.Uncompress(null));
    }
}
