/*
 * Exposes an archive's file name, password and compression type as read-only values.
 */
namespace QuareVel.Compression.Zip.Contracts.Model;

public interface IZipArchiveContext
{
    public string ArchiveFileName { get; }

    public string ArchivePassword { get; }
    
    public ZipCompressionType CompressionType { get; }
}
