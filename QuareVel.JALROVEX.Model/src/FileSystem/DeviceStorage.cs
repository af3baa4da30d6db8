using System.Collections.Generic;

namespace QuareVel.JALROVEX.Model.FileSystem
{
    public class DeviceStorage
    {
        /// <summary>
        /// Number of bytes reported as free
        /// </summary>
        public ulong BytesFree { get; set; }

        /// <summary>
        /// Filesystem files at root level.
        /// </summary>
        public IEnumerable<DeviceStorageEntry> Files;

        public DeviceStorage() : base()
        {
            // Starts empty, never null, so callers can enumerate it without a check.
            this.Files = new List<DeviceStorageEntry>();
            this.BytesFree = 0ul;
        }
    }
}
