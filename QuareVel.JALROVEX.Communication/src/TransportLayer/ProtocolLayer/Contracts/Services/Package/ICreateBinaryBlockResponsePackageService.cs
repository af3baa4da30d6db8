using QuareVel.Infrastructure.Annotations;

using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services.Package
{
    /// <summary>
    /// <see cref="ICreateBinaryBlockResponsePackageService"/> defines a service for creating a
    /// response package, that packs a <see cref="BinaryBlockDataPackage"/> instance containing response
    /// data by the communication protocol of the ASAG device.
    /// </summary>
    public interface ICreateBinaryBlockResponsePackageService
    {
        /// <summary>
        /// <see cref="TryCreate"/> tries to create a valid response <see cref="BinaryBlockDataPackage"/>
        /// by using given device command and it's <see cref="PackageState"/>
        /// instance.
        /// </summary>
        /// <param name="command">
        /// The command to use for creating a response package.
        /// </param>
        /// <param name="packageState">
        /// The package state to contain within the response package. 
        /// </param>
        /// <param name="responsePackage">
        /// The valid response package, if everything works fine, otherwise <c>null</c>.
        /// </param>
        /// <returns>
        /// A <c>bool</c> value indicating if creation of response package is okay <c>true</c>,
        /// otherwise <c>false</c>.
        /// </returns>
        bool TryCreate(string command, PackageState packageState, [NotNull] out BinaryBlockDataPackage responsePackage);
    }
}
