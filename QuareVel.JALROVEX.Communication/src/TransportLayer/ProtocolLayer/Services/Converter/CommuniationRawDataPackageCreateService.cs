/*
 * Serializes a block package into the byte frame sent to the device. Create writes up to four
 * ASCII command bytes, then the header signal, payload length, block number, total block count and
 * state, each turned into bytes by the injected PC-to-flash value converter, then the checksum and
 * finally the payload. Converter failures are rethrown as InvalidOperationException. The service
 * holds no state between calls besides the converter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services.Converter;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using QuareVel.FlashDataManagement.Model.ValueConverter;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.ExceptionManagement.Services;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Services.Converter
{
    public class CommuniationRawDataPackageCreateService : ICreateCommuniationRawDataService
    {
        #region Fields

        /// <summary>
        /// Decides the byte layout and order of each numeric header field; Create does no byte
        /// ordering itself.
        /// </summary>
        private readonly IConvertPcToFlashDataValueService _pcToFlashDataValueConversionService;

        #endregion Fields

        #region Constructors

        public CommuniationRawDataPackageCreateService(
                                                       [NotNull] IConvertPcToFlashDataValueService
                                                           pcToFlashDataValueConversionService)
        {
            if (pcToFlashDataValueConversionService == null)
            {
                throw new ArgumentNullException(nameof(pcToFlashDataValueConversionService));
            }

            _pcToFlashDataValueConversionService = pcToFlashDataValueConversionService;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Example: command "BCST", 10-byte payload, block 1 of 3 gives the 4 command bytes, the
        /// encoded signal, 10, 1, 3 and state, 16 checksum bytes, then the 10 payload bytes.
        /// </summary>
        public byte[] Create(BinaryBlockDataPackage binaryBlockDataPackage)
        {
            var transmissionHeader = new List<byte>();
            // Longer commands are cut to four bytes and shorter ones are not padded, so later
            // fields move forward; non-ASCII characters become '?'. A null Command throws here,
            // outside the try block.
            transmissionHeader.AddRange(Encoding.ASCII.GetBytes(binaryBlockDataPackage.Command).Take(4));

            try
            {
                transmissionHeader.AddRange(
                                            _pcToFlashDataValueConversionService.GetByteArray(
                                                                                              binaryBlockDataPackage
                                                                                                  .TransmissionHeaderSignal));
                // A null payload counts as length 0; Convert.ToUInt16 throws OverflowException
                // above 65535 bytes, which propagates unwrapped since only DataConverterException
                // is caught.
                transmissionHeader.AddRange(
                                            _pcToFlashDataValueConversionService.GetByteArray(
                                                                                              Convert.ToUInt16(
                                                                                                               binaryBlockDataPackage
                                                                                                                   .PayLoad
                                                                                                                  ?.Length ??
                                                                                                               0)));
                transmissionHeader.AddRange(
                                            _pcToFlashDataValueConversionService.GetByteArray(
                                                                                              Convert.ToUInt16(
                                                                                                               binaryBlockDataPackage
                                                                                                                   .BlockNumber)));
                transmissionHeader.AddRange(
                                            _pcToFlashDataValueConversionService.GetByteArray(
                                                                                              Convert.ToUInt16(
                                                                                                               binaryBlockDataPackage
                                                                                                                   .TotalBlocks)));
                // The state enum is written as its numeric value via Convert.ToUInt16.
                transmissionHeader.AddRange(
                                            _pcToFlashDataValueConversionService.GetByteArray(
                                                                                              Convert.ToUInt16(
                                                                                                               binaryBlockDataPackage
                                                                                                                   .State)));
            }
            catch (DataConverterException exception)
            {
                // Keeps the converter's exception as the inner exception, so callers catch one
                // exception type for all conversion failures.
                throw ExceptionFactory.Instance.CreateException<InvalidOperationException>(
                    "Data conversion failure while creating a data package.",
                    exception);
            }

            // A null checksum becomes 16 zero bytes; a non-null checksum of another length is
            // written unchanged, which moves the payload offset.
            transmissionHeader.AddRange(binaryBlockDataPackage.CheckSum ?? new byte[16]);
            // Null and empty payloads both add nothing, so the frame ends at the checksum, and the
            // length field already reads 0 in both cases.
            if (binaryBlockDataPackage.PayLoad?.Length > 0)
            {
                transmissionHeader.AddRange(binaryBlockDataPackage.PayLoad);
            }

            return transmissionHeader.ToArray();
        }

        #endregion Methods
    }
}
