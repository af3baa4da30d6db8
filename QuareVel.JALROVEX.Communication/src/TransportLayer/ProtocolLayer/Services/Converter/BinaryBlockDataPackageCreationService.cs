using System;
using System.Text;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Services.Converter;
using QuareVel.JALROVEX.Kernel.Contracts.Model;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Communication.Model;
using QuareVel.Logger.Contracts.Services;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Converter;

/// <summary>
/// Provides data conversion functionalities to convert raw device data to a <see cref="BinaryBlockDataPackage"/>
/// </summary>
/// <param name="logFactoryService">Provides an instance of the <see cref="ILogFactoryService"/></param>
/// <param name="flashToPcDataValueConversionService">Provides an instance of the <see cref="IConvertFlashToPcDataValueService"/></param>
/// <exception cref="ArgumentNullException">if any parameter is <see langword="null"/></exception>
internal class BinaryBlockDataPackageCreationService(
    ILogFactoryService logFactoryService,
    IConvertFlashToPcDataValueService flashToPcDataValueConversionService) : ICreateBinaryBlockDataPackageService
{
    #region Parameters

    private readonly ILogger _logger = logFactoryService?.Create(Constants.LoggerName) ??
                                       throw new ArgumentNullException(nameof(logFactoryService));

    private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConversionService =
        flashToPcDataValueConversionService ??
        throw new ArgumentNullException(nameof(flashToPcDataValueConversionService));

    #endregion

    #region Interface Implementations

    /// <inheritdoc cref="ICreateBinaryBlockDataPackageService.TryCreate"/>
    /// <remarks>
    /// Can returns <see langword="true"/>, if a package header can be created. That result confirms that a header exists within the
    /// data package, but not the complete package. So always also check the <see cref="BinaryBlockDataPackage.PayLoad"/> to ensure
    /// that a whole data package has been created.
    /// </remarks>
    public bool TryCreate(byte[] receivedDeviceRawData, out BinaryBlockDataPackage? binaryBlockDataPackage)
    {
        // Cleared first so every early exit hands back null rather than a partial package.
        binaryBlockDataPackage = null;

        // The minimum data size for a package is the size of the transmission header.
        // In conclusion, an empty payload is possible
        if (receivedDeviceRawData.Length < BinaryBlockDataPackage.TransmissionHeaderSize) return false;

        // Created before parsing so the header fields are filled in place. Past this point a true
        // result means only the header was read.
        binaryBlockDataPackage = new();
        var data = receivedDeviceRawData;

        try
        {
            // The header layout is 4 command bytes, then five 2-byte fields (signal, payload size,
            // block number, total blocks, state), then a 16-byte checksum, 30 bytes in all. The
            // order must match the writer in CommunicationRawDataPackageCreateService.
            var offset = 0;
            var size = 4;

            var tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            binaryBlockDataPackage.Command = _flashToPcDataValueConversionService.ToString(tempData, Encoding.ASCII);

            offset += size;
            // Size stays 2 for the next five fields until the checksum resets it.
            size = 2;
            tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            binaryBlockDataPackage.TransmissionHeaderSignal =
                _flashToPcDataValueConversionService.ToUInt16(tempData, 0);
            offset += size;

            tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            binaryBlockDataPackage.PayLoadSize = _flashToPcDataValueConversionService.ToUInt16(tempData, 0);
            offset += size;

            tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            binaryBlockDataPackage.BlockNumber = _flashToPcDataValueConversionService.ToUInt16(tempData, 0);
            offset += size;

            tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            binaryBlockDataPackage.TotalBlocks = _flashToPcDataValueConversionService.ToUInt16(tempData, 0);
            offset += size;

            tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            // The raw 16-bit value is cast without a range check, so an undefined PackageState
            // value passes through.
            binaryBlockDataPackage.State =
                (PackageState)_flashToPcDataValueConversionService.ToUInt16(tempData, 0);
            offset += size;

            // Offset is not advanced after the checksum; the payload position comes from
            // TransmissionHeaderSize instead.
            size = 16;
            tempData = new byte[size];
            Array.Copy(data, offset, tempData, 0, size);
            binaryBlockDataPackage.CheckSum = _flashToPcDataValueConversionService.ToUInt8Array(tempData, size);

            // A buffer holding the header but not the full payload leaves PayLoad unset, yet the
            // method still returns true. Callers must check PayLoad to tell a partial package from
            // a complete one.
            if (data.Length >=
                BinaryBlockDataPackage.TransmissionHeaderSize + binaryBlockDataPackage.PayLoadSize)
            {
                tempData = new byte[binaryBlockDataPackage.PayLoadSize];
                Array.Copy(data, BinaryBlockDataPackage.TransmissionHeaderSize, tempData, 0,
                    binaryBlockDataPackage.PayLoadSize);
                binaryBlockDataPackage.PayLoad = tempData;
            }
        }
        catch (DataConverterException ex)
        {
            // Converter failures are rethrown as InvalidOperationException without logging.
            throw new InvalidOperationException("Data conversion error occurred while building a data package.",
                ex);
        }
        catch (Exception ex)
        {
            // Other failures, such as Array.Copy running past the buffer, are logged and rethrown
            // unchanged.
            _logger.Error(ex, "Failure while building BinaryBlockDataPackage");
            throw;
        }

        return true;
    }

    #endregion
}
