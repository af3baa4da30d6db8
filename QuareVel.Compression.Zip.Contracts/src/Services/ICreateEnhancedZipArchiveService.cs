using System.ComponentModel;

namespace QuareVel.Compression.Zip.Contracts.Services;

/// <summary>
/// Adds a password to the archive built through the base contract.
/// </summary>
public interface ICreateEnhancedZipArchiveService : ICreateZipArchiveService
{
    /// <summary>
    /// Sets the password for the ZIP archive. Use null for the PkZipClassic encryption
    /// </summary>
    void SetPassword([Localizable(false)] string? password);
}
