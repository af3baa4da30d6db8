namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.RawData
{
    /// <summary>
    /// Defines a <see cref="IEnlargeInstrumentRawDataService"/> that enlarges the given binary instrument data size.
    /// </summary>
    internal interface IEnlargeInstrumentRawDataService
    {
        /// <summary>
        /// Enlarges the size of the given binary instrument data.
        /// </summary>
        /// <param name="inputData">Binary data to increase the size of.</param>
        /// <param name="minimalSize">Minimal output size.</param>
        byte[] EnlargeData(byte[] inputData, int minimalSize);
    }
}
