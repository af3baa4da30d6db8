namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataFields;

using Model.Contracts.FlashData;

/// <summary>
/// Gets a service to create a <see cref="IFlashDataField" />.
/// </summary>
public interface ICreateFlashDataFieldService
{
    /// <summary>
    /// Tries to create a <see cref="IFlashDataField" /> based on an instrument format.
    /// </summary>
    /// <param name="ufnPcFormat">The field ufn.</param>
    /// <param name="orderNumberPcFormat">The field order.</param>
    /// <param name="instrumentRawData">The instrument data.</param>
    /// <param name="flashDataField">The out parameter providing the created flash data field.</param>
    bool TryCreateFromInstrumentRawData(ushort ufnPcFormat, ushort orderNumberPcFormat, byte[] instrumentRawData, out IFlashDataField? flashDataField);

    /// <summary>
    /// Tries to create a <see cref="IFlashDataField" /> based on an instrument format.
    /// </summary>
    /// <param name="instrumentRawData">The instrument data.</param>
    /// <param name="flashDataField">The out parameter providing the created flash data field.</param>
    bool TryCreateFromInstrumentRawData(byte[] instrumentRawData, out IFlashDataField? flashDataField);
}
