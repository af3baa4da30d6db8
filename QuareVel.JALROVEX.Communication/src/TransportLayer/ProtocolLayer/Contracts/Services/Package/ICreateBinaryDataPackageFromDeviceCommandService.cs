using QuareVel.Infrastructure.Annotations;

using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services.Package
{
    /// <summary>
    /// <see cref="ICreateBinaryDataPackageFromDeviceCommandService"/> defines a service to create a valid command
    /// package instance derived from <see cref="BinaryBlockDataPackage"/>.
    /// </summary>
    public interface ICreateBinaryDataPackageFromDeviceCommandService
    {
        /// <summary>
        /// <see cref="TryCreate"/> tries to create valid <see cref="BinaryBlockDataPackage"/> command package instances.
        /// </summary>
        /// <param name="command">
        /// The command that content within playload.
        /// </param>
        /// <param name="blockSize">
        /// The size of a single block.
        /// </param>
        /// <param name="playLoad">
        /// The play load, that is the content of few command parameters.
        /// </param>
        /// <param name="binaryBlockDataPackages">
        /// The command package instances or <c>null</c>, if an error occurs.
        /// </param>
        /// <returns>
        /// A <c>bool</c> value indicating if the command package instance creation is okay <c>true</c>,
        /// otherwise <c>false</c>.
        /// </returns>
        bool TryCreate(string command, int blockSize, byte[] playLoad, [NotNull] out BinaryBlockDataPackage[] binaryBlockDataPackages);
    }
}
