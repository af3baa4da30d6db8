using QuareVel.Infrastructure.Annotations;
using QuareVel.JALROVEX.FlashData.Internal.Contracts.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataFields
{
    /// <summary>
    /// Describes a service used to create a new flash data field out of its flat data
    /// </summary>
    internal interface ICreateFlashDataFieldService
    {
        /// <summary>
        /// The identifiers passed here are already in PC byte order; the second overload reads them
        /// from the raw bytes instead.
        /// </summary>
        bool TryCreateFromInstrumentRawData(ushort ufnPcFormat, ushort orderNumberPcFormat, byte[] instrumentRawData, 
            [NotNull] out IFlashDataField flashDataField);


        bool TryCreateFromInstrumentRawData(byte[] instrumentRawData, [NotNull] out IFlashDataField flashDataField);
    }
}
