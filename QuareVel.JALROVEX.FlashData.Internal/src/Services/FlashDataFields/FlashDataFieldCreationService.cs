using System;

using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataFields;
using QuareVel.JALROVEX.FlashData.Internal.Model;
using QuareVel.FlashDataManagement.Contracts.Services.ValueConverter;
using System.Linq;

namespace QuareVel.JALROVEX.FlashData.Internal.Services.FlashDataFields
{
    /// <summary>
    /// Service to create new <see cref="IFlashDataField"/> instances.
    /// </summary>
    internal class FlashDataFieldCreationService : ICreateFlashDataFieldService
    {
        /// <summary>
        /// Convert service flash to pc string
        /// </summary>
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;

        /// <summary>
        /// Constructor
        /// </summary>
        public FlashDataFieldCreationService(IConvertFlashToPcDataValueService flashToPcDataValueConverterService)
        {
            if (flashToPcDataValueConverterService == null)
            {
                throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
            }

            _flashToPcDataValueConverterService = flashToPcDataValueConverterService;
        }

        /// <summary>
        /// Tries to create a new <see cref="IFlashDataField"/> instance from instrument raw data and applies PC data format.
        /// </summary>
        /// <param name="ufnPcFormat">The ufn in PC format</param>
        /// <param name="orderNumberPcFormat">The order number in PC format</param>
        /// <param name="instrumentRawData">The raw data as byte array</param>
        /// <param name="flashDataField">The resulting <see cref="IFlashDataField"/> instance.</param>
        public bool TryCreateFromInstrumentRawData(ushort ufnPcFormat, ushort orderNumberPcFormat, byte[] instrumentRawData, out IFlashDataField flashDataField)
        {
            // Prepare the result instance
            flashDataField = new FlashDataField();

            // Validate the raw data size
            if (instrumentRawData.Length < 4)
            {
                // Four bytes is the smallest accepted size; a shorter array returns false with an
                // empty field in the out parameter.
                return false;
            }

            // Create the field
            flashDataField = new FlashDataField
            {
                UniqueFieldNumber = ufnPcFormat,
                SequenceNumber = orderNumberPcFormat,
                RawData = instrumentRawData
            };

            return true;
        }

        /// <summary>
        /// Tries to create a new <see cref="IFlashDataField"/> instance from instrument raw data and applies PC data format.
        /// </summary>
        /// <param name="instrumentRawData">The raw data as byte array</param>
        /// <param name="flashDataField">The resulting <see cref="IFlashDataField"/> instance.</param>
        /// <returns>True if the raw data could be used, false otherwise.</returns>
        public bool TryCreateFromInstrumentRawData(byte[] instrumentRawData, out IFlashDataField flashDataField)
        {
            // Prepare the result instance
            flashDataField = new FlashDataField();

            // Any exception during parsing, including a null array, ends in false with an empty
            // field instead of being thrown.
            try
            {
                // Check if the raw data matches a valid size
                var rawBytes = instrumentRawData.Length;
                if (rawBytes < 4)
                {
                    return false;
                }

                // Extract raw data
                var flashRawBytesUfn = new[] { instrumentRawData[0], instrumentRawData[1] };
                // Bytes 0-1 hold the UFN and bytes 2-3 the payload length, both in flash byte
                // order and converted to PC order below.
                var flashRawBytesDataLength = new[] { instrumentRawData[2], instrumentRawData[3] };

                // Extract the value after applying flash to pc value format
                var ufn = _flashToPcDataValueConverterService.ToUInt16(flashRawBytesUfn, 0);
                var dataLength = _flashToPcDataValueConverterService.ToUInt16(flashRawBytesDataLength, 0);

                // Check if the raw data matches a valid size
                if (rawBytes < 4 + dataLength)
                {
                    // Header plus payload must fit; for example a length of 10 needs at least 14
                    // bytes, and extra trailing bytes are ignored.
                    return false;
                }

                // Copy flash data to a array without the size and ufn bytes
                var rawDataCopy = new byte[dataLength];

                // Only the payload is copied, starting after the 4 byte header, so RawData never
                // includes the UFN or the length.
                Array.Copy(instrumentRawData, 4, rawDataCopy, 0, dataLength);

                // SequenceNumber stays zero on this path; only the overload that takes an order
                // number sets it.
                flashDataField = new FlashDataField
                {
                    UniqueFieldNumber = ufn,
                    RawData = rawDataCopy
                };
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
    }
}
