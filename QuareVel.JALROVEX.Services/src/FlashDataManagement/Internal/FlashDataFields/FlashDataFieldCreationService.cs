/*
 * Builds flash data fields from raw instrument bytes, in two forms. One overload takes the field
 * number and order number already decoded and keeps the whole array as the field's raw data. The
 * other decodes a four-byte header itself with the injected flash-to-PC converter and copies the
 * payload that follows it. On a false return, the out field is an empty FlashDataField rather than
 * null.
 */
using System;
using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;

namespace QuareVel.JALROVEX.Services.FlashDataManagement.Internal.FlashDataFields
{
    internal class FlashDataFieldCreationService : ICreateFlashDataFieldService
    {
        private readonly IConvertFlashToPcDataValueService _flashToPcDataValueConverterService;

        public FlashDataFieldCreationService(IConvertFlashToPcDataValueService flashToPcDataValueConverterService)
        {
            _flashToPcDataValueConverterService = flashToPcDataValueConverterService ?? throw new ArgumentNullException(nameof(flashToPcDataValueConverterService));
        }

        public bool TryCreateFromInstrumentRawData(ushort ufnPcFormat, ushort orderNumberPcFormat, byte[] instrumentRawData, out IFlashDataField flashDataField)
        {
            flashDataField = new FlashDataField();
            // At least four bytes are required even though the header values arrive as parameters;
            // the array reference itself is stored as RawData.
            if (instrumentRawData.Length < 4)
            {
                return false;
            }

            flashDataField = new FlashDataField
            {
                UniqueFieldNumber = ufnPcFormat,
                SequenceNumber = orderNumberPcFormat,
                RawData = instrumentRawData
            };

            return true;
        }

        public bool TryCreateFromInstrumentRawData(byte[] instrumentRawData, out IFlashDataField flashDataField)
        {
            flashDataField = new FlashDataField();
            try
            {
                int dataLength = instrumentRawData.Length;
                if (dataLength < 4)
                {
                    return false;
                }

                // Bytes 0-1 hold the field number and bytes 2-3 the value used below as the
                // payload length; each pair is converted on its own from offset 0.
                byte[] ufn = new byte[] { instrumentRawData[0], instrumentRawData[1] };
                byte[] orderNumber = new byte[] { instrumentRawData[2], instrumentRawData[3] };

                ushort ufnPcFormat = _flashToPcDataValueConverterService.ToUInt16(ufn, 0);
                ushort orderNumberPcFormat = _flashToPcDataValueConverterService.ToUInt16(orderNumber, 0);

                // Example: a header giving length 6 needs at least 10 bytes, so 9 bytes return
                // false; bytes beyond 4 + length are ignored.
                if (dataLength < (4 + orderNumberPcFormat))
                {
                    return false;
                }

                byte[] rawData = new byte[orderNumberPcFormat];
                Array.Copy(instrumentRawData, 4, rawData, 0, orderNumberPcFormat);

                // SequenceNumber stays at its default here; the second header value only sizes the
                // payload.
                flashDataField = new FlashDataField()
                {
                    UniqueFieldNumber = ufnPcFormat,
                    RawData = rawData
                };
            }
            catch (Exception)
            {
                // Any exception, including the one from a null array or a converter failure, ends
                // as a false return with the empty field.
                return false;
            }
            return true;
        }
    }
}
