/*
 * Serializes a BinaryBlockDataPackage into bytes, laid out in the same field order that
 * BinaryBlockDataPackageCreationService.TryCreate reads. The layout is the ASCII command, five
 * UInt16 fields from the PC-to-flash converter, a 16-byte checksum and then the payload. The size
 * field comes from the actual payload length rather than PayLoadSize. Debug logging brackets the
 * build so the header and total sizes can be traced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;
using QuareVel.JALROVEX.Kernel.Contracts.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Converter;

/// <summary>
/// Provides data conversion functionalities to convert the package format to data in bytes.
/// </summary>
/// <param name="logFactoryService">Provides an instance of the <see cref="ILogFactoryService"/></param>
/// <param name="pcToFlashDataValueConversionService">Provides an instance of the <see cref="IConvertPcToFlashDataValueService"/></param>
/// <exception cref="ArgumentNullException">if any parameter is <see langword="null"/></exception>
internal class CommunicationRawDataPackageCreateService(
    ILogFactoryService logFactoryService,
    IConvertPcToFlashDataValueService pcToFlashDataValueConversionService) : ICreateCommunicationRawDataService
{
    #region Parameters

    private readonly ILogger _logger = logFactoryService?.Create(Constants.LoggerName) ??
                                       throw new ArgumentNullException(nameof(logFactoryService));

    private readonly IConvertPcToFlashDataValueService _pcToFlashDataValueConversionService =
        pcToFlashDataValueConversionService ??
        throw new ArgumentNullException(nameof(pcToFlashDataValueConversionService));

    #endregion

    #region Interface Implementations

    /// <inheritdoc />
    public byte[] Create(BinaryBlockDataPackage binaryBlockDataPackage)
    {
        // Header fields and payload are appended in wire order into one growing list.
        var resultList = new List<byte>();

        _logger.Debug(
            $"Creating protocol package for command \"{binaryBlockDataPackage.Command}\" with a payload of {binaryBlockDataPackage.PayLoad?.Length ?? 0:N0} bytes");
        // The first log line is written before this check, so a null command is still logged
        // before the exception.
        if (binaryBlockDataPackage.Command is null) throw new InvalidOperationException();

        // Only the first four ASCII bytes are kept, so a command such as "ABCDE" contributes just
        // "ABCD".
        var command = Encoding.ASCII.GetBytes(binaryBlockDataPackage.Command).Take(4);
        var signal = _pcToFlashDataValueConversionService.GetByteArray(binaryBlockDataPackage.TransmissionHeaderSignal);
        // A payload longer than 65,535 bytes makes Convert.ToUInt16 throw OverflowException, and a
        // null payload is encoded as size 0.
        var blockSize = _pcToFlashDataValueConversionService.GetByteArray(Convert.ToUInt16(binaryBlockDataPackage.PayLoad?.Length ?? 0));
        var blockNumber =
            _pcToFlashDataValueConversionService.GetByteArray(Convert.ToUInt16(binaryBlockDataPackage.BlockNumber));
        var totalBlocks = _pcToFlashDataValueConversionService.GetByteArray(
            Convert.ToUInt16(binaryBlockDataPackage.TotalBlocks));
        // The enum is written through its numeric value as a UInt16, the reverse of the cast back
        // to PackageState when parsing.
        var state = _pcToFlashDataValueConversionService.GetByteArray(Convert.ToUInt16(binaryBlockDataPackage.State));

        if (signal is null || blockSize is null || blockNumber is null || totalBlocks is null || state is null)
            throw new InvalidOperationException();

        try
        {
            resultList.AddRange(command);
            resultList.AddRange(signal);
            resultList.AddRange(blockSize);
            resultList.AddRange(blockNumber);
            resultList.AddRange(totalBlocks);
            resultList.AddRange(state);
        }
        catch (DataConverterException ex)
        {
            throw new InvalidOperationException("Data conversion failure while creating a data package.", ex);
        }

        // A missing checksum is written as 16 zero bytes, so the header keeps its fixed length
        // either way.
        resultList.AddRange(binaryBlockDataPackage.CheckSum ?? new byte[16]);

        // The header length is captured before the payload is appended and is used only in the log
        // message.
        var headerSize = resultList.Count;
        // A null or empty payload adds nothing, so the result is the header alone.
        if (binaryBlockDataPackage.PayLoad?.Length > 0) resultList.AddRange(binaryBlockDataPackage.PayLoad);

        var result = resultList.ToArray();
        _logger.Debug(
            $"Created protocol package for command \"{binaryBlockDataPackage.Command}\" with header size of {headerSize} bytes and a payload of {binaryBlockDataPackage.PayLoad?.Length ?? 0:N0} bytes. Total package size is {result.Length} bytes");
        return result;
    }

    #endregion
}
