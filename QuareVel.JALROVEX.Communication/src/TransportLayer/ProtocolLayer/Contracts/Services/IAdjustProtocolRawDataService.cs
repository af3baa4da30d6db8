using System;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services
{
    /// <summary>
    /// <see cref="IAdjustProtocolRawDataService"/> defines a service to adjust protocol dependend data
    /// that is received from device.
    /// </summary>
    public interface IAdjustProtocolRawDataService
    {
        /// <summary>
        /// <see cref="SkipLeadingInvalidProtocolData"/> skips leading invalid data from received data.
        /// </summary>
        /// <param name="receivedData">
        /// A <see cref="byte"/>-Array that contains device data that is received from device.
        /// </param>
        /// <returns>An adjusted <see cref="byte"/>-Array that contains device data without leading invalid data.</returns>
        byte[] SkipLeadingInvalidProtocolData(byte[] receivedData);
    }
}
