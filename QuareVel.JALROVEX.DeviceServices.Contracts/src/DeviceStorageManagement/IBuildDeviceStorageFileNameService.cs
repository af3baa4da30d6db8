namespace QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;

public interface IBuildDeviceStorageFileNameService
{
    /// <summary>
    /// Gets the file name in the form the device storage expects.
    /// </summary>
    byte[] GetFileName(string filename);
}
