/*
 * Classifies one binary block package against the command the caller expects and returns the first
 * result that applies from a fixed sequence of checks. An unset header signal means not enough
 * data, any other wrong signal means invalid data, and a payload shorter than declared means not
 * enough data. A debug-message command is reported as debug information; after that the command
 * name, block number and MD5 checksum are compared. Each outcome is logged at debug level with the
 * package Id and direction.
 */
using QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model;
using static QuareVel.JALROVEX.Communication.Contracts.ApplicationLayer.Model.DeviceCommands;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.Validation;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Validation;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Logger.Contracts.Services;
using System.Security.Cryptography;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Validation;

internal class BinaryBlockDataPackageValidationService : IBinaryBlockDataPackageValidateService
{
    private readonly ILogger _logger;

    /// <inheritdoc />
    public BinaryBlockDataPackageValidationService(ILogFactoryService logFactoryService)
    {
        if (logFactoryService == null)
        {
            throw new ArgumentNullException(nameof(logFactoryService));
        }

        _logger = logFactoryService.Create(Constants.LoggerName);
    }

    /// <inheritdoc />
    public DataPackageValidationResult Validate(
        DeviceCommand deviceCommand,
        BinaryBlockDataPackage validationPackage,
        bool incomingPackage = true)
    {
        if (deviceCommand == null)
        {
            throw new ArgumentNullException(nameof(deviceCommand));
        }

        if (validationPackage == null)
        {
            throw new ArgumentNullException(nameof(validationPackage));
        }

        // incomingPackage only changes the IN/OUT label in the log lines.
        string packageDirection = incomingPackage ? "IN" : "OUT";

        // The two summary lines are built only when debug logging is enabled; the result lines
        // below are logged without this guard.
        if (_logger.IsDebugEnabled)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Command [{validationPackage.Command}]");
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Block   [{validationPackage.BlockNumber + 1} / {validationPackage.TotalBlocks}]");
        }

        // A zero signal is read as a header not yet filled in and reported as NotEnoughData, while
        // any other wrong value is InvalidData.
        if (validationPackage.TransmissionHeaderSignal == 0)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.NotEnoughData}]");
            return DataPackageValidationResult.NotEnoughData;
        }

        var receivedBytes = validationPackage.PayLoad?.ToList();

        if (validationPackage.TransmissionHeaderSignal != 0x2468)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.InvalidData}]");
            return DataPackageValidationResult.InvalidData;
        }

        // Compares the bytes present with the declared PayLoadSize, counting a null payload as 0:
        // a package declaring 100 bytes but holding 60 is NotEnoughData, while extra bytes beyond
        // the declared size pass.
        if ((receivedBytes?.Count ?? 0) < validationPackage.PayLoadSize)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.NotEnoughData}]");
            return DataPackageValidationResult.NotEnoughData;
        }

        // Checked before the command match, so a debug message is recognised whatever command the
        // caller is waiting for.
        if (string.CompareOrdinal(validationPackage.Command, HandleDebugMessage.ExecutionCommand) == 0)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.DebugInformation}]");
            return DataPackageValidationResult.DebugInformation;
        }

        if (string.CompareOrdinal(validationPackage.Command, deviceCommand.ExecutionCommand) != 0)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.InvalidData}]");
            return DataPackageValidationResult.InvalidData;
        }

        // A block number equal to TotalBlocks passes this check; only larger values are rejected.
        if (validationPackage.BlockNumber > validationPackage.TotalBlocks)
        {
            _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.InvalidData}]");
            return DataPackageValidationResult.InvalidData;
        }

        // Verified only when there is payload and a checksum is present; the hash covers the
        // payload as carried, matching the creation service, which hashes the encrypted bytes for
        // encrypted packages.
        if (validationPackage.PayLoad?.Length > 0)
        {
            var md5 = MD5.Create();
            var checksum = md5.ComputeHash(validationPackage.PayLoad);

            if (validationPackage.CheckSum != null &&
                !checksum.SequenceEqual(validationPackage.CheckSum))
            {
                _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.ChecksumMismatch}]");
                return DataPackageValidationResult.ChecksumMismatch;
            }
        }

        _logger.Debug($"Package Validation [{validationPackage.Id}] [{packageDirection}] - Result  [{DataPackageValidationResult.Valid}]");
        return DataPackageValidationResult.Valid;
    }
}
