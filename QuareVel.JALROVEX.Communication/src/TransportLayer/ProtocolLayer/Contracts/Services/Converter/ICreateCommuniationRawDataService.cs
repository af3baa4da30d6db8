using System;

using QuareVel.Infrastructure.Annotations;

using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services.Converter
{
    /// <summary>
    /// <see cref="ICreateCommuniationRawDataService"/> defines a service to create valid communication raw data
    /// from a given <see cref="BinaryBlockDataPackage"/> instance,
    /// that will be used to send data to device.
    /// </summary>
    public interface ICreateCommuniationRawDataService
    {
        /// <summary>
        /// <see cref="Create"/> creates communication raw data to send to a device.
        /// </summary>
        /// <param name="binaryBlockDataPackage">
        /// The <see cref="BinaryBlockDataPackage"/> instance to convert to a valid <c>byte</c>-Array.
        /// This instance shouldn't be <c>null</c>, because this would cause an exception.
        /// </param>
        /// <returns>Valid communication raw data.</returns>
        byte[] Create([NotNull] BinaryBlockDataPackage binaryBlockDataPackage);
    }
}
