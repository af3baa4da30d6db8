/*
 * Encodes a device file name as ASCII bytes padded with NUL characters to at least 14 bytes.
 */
using System;
using System.Text;
using QuareVel.JALROVEX.DeviceServices.Contracts.DeviceStorageManagement;

namespace QuareVel.JALROVEX.DeviceServices.DeviceStorageManagement
{
    internal class DeviceStorageFileNameBuilderService : IBuildDeviceStorageFileNameService
    {
        public byte[] GetFileName(string filename)
        {
            if (filename == null) throw new ArgumentNullException(nameof(filename));
            // Names longer than 14 characters are not shortened, so the result is longer; "A.BIN"
            // gives 5 letters plus 9 zero bytes.
            var receiversFileName = filename.PadRight(14, '\0');
            var buffer = Encoding.ASCII.GetBytes(receiversFileName);
            return buffer;
        }
    }
}
