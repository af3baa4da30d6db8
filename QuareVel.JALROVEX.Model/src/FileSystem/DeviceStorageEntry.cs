using QuareVel.JALROVEX.Model.DeviceSynchronization;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.FileSystem
{
    /// <summary>
    /// One entry in a device directory listing; the FileFlags value tells a file from a directory.
    /// </summary>
    [DebuggerDisplay("{FileName} {FileSize}")]
    public class DeviceStorageEntry
    {
        public string FileName { get; set; }

        /// <summary>
        /// Specifies the entry type, whether it's a file or a directory.
        /// </summary>
        public DeviceFileSystemEntryFlag FileFlags { get; set; }

        /// <summary>
        /// File or directory size
        /// </summary>
        public uint FileSize { get; set; }

        /// <summary>
        /// File hash
        /// </summary>
        public byte[] FileHash { get; set; }
    }
}
