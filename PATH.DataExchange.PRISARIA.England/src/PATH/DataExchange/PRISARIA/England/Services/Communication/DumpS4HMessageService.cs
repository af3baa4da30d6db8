/*
 * Writes S4H message text to a file and returns a success flag with either the written path or, on
 * failure, the exception message. The path is the context's transmission report prefix plus the
 * suffix. When that prefix is blank, it is instead an application data file name built from the
 * audit trail session. SaveMessage logs failures rather than throwing, and the async variant adds
 * only a cancellation check before the same synchronous work.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PATH.DataExchange.PRISARIA.England.Contracts.Model;
using PATH.DataExchange.PRISARIA.England.Contracts.Services.Communication;
using PATH.DataExchange.PRISARIA.England.Model;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace PATH.DataExchange.PRISARIA.England.Services.Communication;

/// <summary>
/// Saves S4H messages and reports as UTF-8 files named after the transmission report prefix of the
/// exchange (in the "S4H Reports" application data folder) followed by the file suffix.
/// </summary>
internal class DumpS4HMessageService : IDumpS4HMessageService
{
    private readonly IProvideApplicationFileSystemOperatingService _applicationFileService;
    private readonly ILogger _logger;

    public DumpS4HMessageService(ILogFactoryService logFactoryService, IProvideApplicationFileSystemOperatingService applicationFileService)
    {
        _applicationFileService = applicationFileService ?? throw new ArgumentNullException(nameof(applicationFileService));
        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    public (bool success, string result) SaveMessage(IS4HDataExchangeContext dataExchangeContext, string message, string fileSuffix)
    {
        try
        {
            var fileName = GetFileName(dataExchangeContext, fileSuffix);
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            // A null message yields an empty file. An existing file is overwritten, and
            // Encoding.UTF8 writes a byte order mark first.
            File.WriteAllText(fileName, message ?? string.Empty, Encoding.UTF8);
            return (true, fileName);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, $"Failure while saving S4H message '{fileSuffix}'.");
            // The second value is then error text, not a path, so callers must test the flag
            // before using it.
            return (false, ex.Message);
        }
    }

    public Task<(bool response, string answeredResult)> SaveMessageAsync(IS4HDataExchangeContext dataExchangeContext, string message,
        string fileSuffix, CancellationToken cancellationToken)
    {
        // Cancellation is checked once, up front; the write itself then runs synchronously and
        // cannot be stopped.
        cancellationToken.ThrowIfCancellationRequested();
        return Task.FromResult(SaveMessage(dataExchangeContext, message, fileSuffix));
    }

    private string GetFileName(IS4HDataExchangeContext dataExchangeContext, string fileSuffix)
    {
        var prefix = dataExchangeContext?.TransmissionReportFilePrefix;
        if (string.IsNullOrWhiteSpace(prefix))
        {
            var session = dataExchangeContext?.AuditTrailSession;
            prefix = _applicationFileService.CreateFullApplicationDataFileName(@"S4H Reports", session?.Timestamp ?? DateTime.Now, $"{session?.Id}");
        }

        // The suffix is appended with no separator: prefix "run_" and suffix "ack.xml" give
        // "run_ack.xml". With no session, the id part is empty and the time falls back to
        // DateTime.Now.
        return prefix + fileSuffix;
    }
}
