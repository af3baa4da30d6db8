namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Supplies the password needed to read an encrypted archive.
/// </summary>
public interface ILoadEnhancedZipArchiveService
{
    /// <summary>
    /// Sets the password for the ZIP archive. Use null for the PkZipClassic encryption
    /// </summary>
    void SetPassword(string password);
}
