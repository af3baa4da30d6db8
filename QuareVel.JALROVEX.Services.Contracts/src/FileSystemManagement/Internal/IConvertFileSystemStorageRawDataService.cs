namespace QuareVel.JALROVEX.Services.Contracts.FileSystemManagement.Internal;

using QuareVel.JALROVEX.Model.Contracts.FlashData;
using QuareVel.JALROVEX.Model.FileSystem;
using QuareVel.JALROVEX.Services.Contracts.FlashDataManagement;

/// <summary>
/// Provides an interface converting file system storage data (SD Cards) to file system storage data (internal flash).
/// </summary>
public interface IConvertFileSystemStorageRawDataService
{
    /// <summary>
    /// Convert the device file storage data (SD card) to file storage data (internal flash) by inspecting the provided <paramref name="deviceFlashData"/> content.
    /// </summary>
    /// <param name="deviceFlashData">The touch flash data of the device.</param>
    DeviceStorage Convert(IFlashData deviceFlashData);
}
