using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Compression.Zip.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Compression.Zip.SharpZipLib.Services;

/// <summary>
/// Collects files in memory and returns them as one archive; with a password set, the entries are
/// encrypted the classic PKZIP way (<see cref="Contracts.Model.ZipCompressionType.PkZipClassic"/>),
/// without one they are stored unencrypted.
/// </summary>
internal class EnhancedZipArchiveCreationService : ICreateEnhancedZipArchiveService
{
    private readonly ILogger _logger;
    private Dictionary<string, byte[]> _uncompressedContent = new Dictionary<string, byte[]>();
    private string? _password;

    public EnhancedZipArchiveCreationService(ILogFactoryService logFactoryService)
    {
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <exception cref="ArgumentNullException">the file name is null or empty</exception>
    public void AddFile(string fileName, byte[] fileContent)
    {
        if (string.IsNullOrWhiteSpace(fileName))
        {
            throw new ArgumentNullException(nameof(fileName));
        }

        _uncompressedContent.Add(fileName, fileContent);
    }

    public void SetPassword(string? password) => _password = password;

    /// <returns>The archive, or an empty byte[] if no file has been added.</returns>
    public byte[] GetArchive()
    {
        if (!_uncompressedContent.Any())
        {
            return Array.Empty<byte>();
        }

        try
        {
            return CreateArchive(_uncompressedContent, _password, 0);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while providing content of ZIP archive.");
            throw;
        }
    }

    public Task<byte[]> GetArchiveAsync(CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult(GetArchive());
    }

    public void Reset()
    {
        _uncompressedContent = new Dictionary<string, byte[]>();
        _password = null;
    }

    /// <summary>
    /// Writes the files into a new archive, encrypted with the password when one is given: with
    /// AES of the given key size (128 or 256), or the classic PKZIP way for key size 0.
    /// </summary>
    internal static byte[] CreateArchive(IEnumerable<KeyValuePair<string, byte[]>> content, string? password, int aesKeySize)
    {
        var encrypt = !string.IsNullOrEmpty(password);
        using var outStream = new MemoryStream();
        using (var zipStream = new ZipOutputStream(outStream) { IsStreamOwner = false })
        {
            zipStream.SetLevel(9);
            zipStream.Password = encrypt ? password : null;

            foreach (var file in content)
            {
                var data = file.Value ?? Array.Empty<byte>();
                zipStream.PutNextEntry(new ZipEntry(file.Key)
                {
                    Size = data.Length,
                    AESKeySize = encrypt ? aesKeySize : 0
                });
                zipStream.Write(data, 0, data.Length);
                zipStream.CloseEntry();
            }
        }

        return outStream.ToArray();
    }
}
