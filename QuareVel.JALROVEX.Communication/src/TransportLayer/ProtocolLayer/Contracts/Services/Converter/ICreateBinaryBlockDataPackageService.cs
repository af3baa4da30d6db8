using System;

using QuareVel.Infrastructure.Annotations;

using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services.Converter
{
    /// <summary>
    /// <see cref="ICreateBinaryBlockDataPackageService"/> defines a service to create a valid <see cref="BinaryBlockDataPackage"/>
    /// from raw data that is received from device.
    /// </summary>
    public interface ICreateBinaryBlockDataPackageService
    {
        /// <summary>
        /// <see cref="TryCreate"/> tries to create a valid <see cref="BinaryBlockDataPackage"/>.
        /// </summary>
        /// <param name="receivedDeviceRawData">
        /// Received raw data from device that should be converted to a <see cref="BinaryBlockDataPackage"/>
        /// </param>
        /// <param name="binaryBlockDataPackage">
        /// The created <see cref="BinaryBlockDataPackage"/> or <c>null</c>, if an error occurs.
        /// </param>
        /// <returns>
        /// A value of <c>true</c>, if the creation of a <see cref="BinaryBlockDataPackage"/> is OKay, otherwise <c>false</c>.
        /// </returns>
        bool TryCreate(byte[] receivedDeviceRawData, [CanBeNull] out BinaryBlockDataPackage binaryBlockDataPackage);
    }
}
