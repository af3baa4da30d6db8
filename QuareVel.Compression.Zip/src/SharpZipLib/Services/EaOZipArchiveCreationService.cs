using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuareVel.Compression.Zip.Contracts.Services;
using QuareVel.Compression.Zip.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.Compression.Zip.SharpZipLib.Services;

/// <summary>
/// Builds an archive in one call, its entries AES-256 encrypted with the secret; without a secret
/// the entries are stored unencrypted.
/// </summary>
internal class EaOZipArchiveCreationService : ICreateEaOZipArchiveService
{
    private readonly ILogger _logger;

    public EaOZipArchiveCreationService(ILogFactoryService logFactoryService)
    {
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <exception cref="ArgumentNullException">the content is null</exception>
    public Task<byte[]> GetAsync(Dictionary<string, byte[]> content, string secret, CancellationToken cancellationToken)
    {
        if (content == null)
        {
            throw new ArgumentNullException(nameof(content));
        }

        cancellationToken.ThrowIfCancellationRequested();

        try
        {
            return Task.FromResult(EnhancedZipArchiveCreationService.CreateArchive(content, secret, 256));
        }
        catch (Exception e)
        {
            _logger.Error(e, "Failure while creating encrypted ZIP archive.");
            throw;
        }
    }
}
