/*
 * Holds one file's name and size, shown in the debugger as name then size.
 */
using System.Diagnostics;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    [DebuggerDisplay("{FileName} {FileSize}")]
    internal class DeviceFileSystemEntry
    {
        public string FileName { get; set; }

        public uint FileSize { get; set; }
    }
}
