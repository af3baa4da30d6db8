namespace QuareVel.JALROVEX.Services.Contracts.FileSystemManagement;

using QuareVel.JALROVEX.Model.FileSystem;

/// <summary>
/// Provides an interface deserializing byte arrays into their matching <see cref="DeviceStorage"/>.
/// </summary>
public interface IDeserializeFileSystemRawDataService
{
    /// <summary>
    /// Deserializes the given array of bytes and retrieves a <see cref="DeviceStorage"/>.
    /// </summary>
    /// <param name="rawData">The raw data from the device flash (touch data memory).</param>
    DeviceStorage Deserialize(byte[] rawData);
}
