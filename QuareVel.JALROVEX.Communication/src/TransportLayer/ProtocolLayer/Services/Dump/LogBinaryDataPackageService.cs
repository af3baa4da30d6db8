/*
 * Writes a readable dump of one binary block package to the communication logger at debug level,
 * one line per header field. Each line is tagged with the package Id and a direction, so lines
 * from interleaved packages can be told apart. The logger is created once in the constructor under
 * the shared communication logger name, and the checksum bytes are formatted through the injected
 * hex dump service. The package itself is only read.
 */
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Dump;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Extensions.Contracts.Services;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Dump;

internal class LogBinaryDataPackageService : ILogBinaryDataPackageService
{
    private readonly ILogger _logger;
    private readonly IProvideHexDumpService _hexDumpService;

    /// <inheritdoc />
    public LogBinaryDataPackageService(
        ILogFactoryService logFactoryService,
        IProvideHexDumpService hexDumpService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _hexDumpService = hexDumpService ?? throw new ArgumentNullException(nameof(hexDumpService));

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public void Log(BinaryBlockDataPackage binaryBlockDataPackage, PackageRecipient packageRecipient, bool isPayLoadEncrypted)
    {
        // Direction is taken from the recipient's side: a package addressed to the Pc is logged as
        // IN, any other recipient as OUT.
        var packageDirection = packageRecipient == PackageRecipient.Pc ? "IN" : "OUT";
        // Only reports whether the header signal equals the value the creation services write; the
        // package is dumped either way.
        var signalIsOk = binaryBlockDataPackage.TransmissionHeaderSignal == 0x2468;

        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Command             [{binaryBlockDataPackage.Command}]");
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Magic No.           [{(signalIsOk ? "OK" : "Error")}]");
        // Expected size is the declared PayLoadSize and received size is the actual array length
        // (0 when PayLoad is null), so a gap between the two lines shows a short payload.
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Exp. PayLoad Size   [{binaryBlockDataPackage.PayLoadSize}]");
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Rcv. PayLoad Size   [{binaryBlockDataPackage.PayLoad?.Length ?? 0}]");
        // BlockNumber is zero-based, so 1 is added and the first block prints as 1 of N.
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Current Block       [{binaryBlockDataPackage.BlockNumber + 1}]");
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Total Blocks        [{binaryBlockDataPackage.TotalBlocks}]");
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Pkg. Status         [{binaryBlockDataPackage.State}]");
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - CheckSum            [{_hexDumpService.GetHexDump(binaryBlockDataPackage.CheckSum)}]");
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Encrypted           [{isPayLoadEncrypted}]");
        // Adds the header size to the declared payload size, so a package whose payload array is
        // shorter still reports the full expected size.
        _logger.Debug($"Package Dump [{binaryBlockDataPackage.Id}] [{packageDirection}] - Total Size          [{BinaryBlockDataPackage.TransmissionHeaderSize + binaryBlockDataPackage.PayLoadSize}]");
    }
}
