/*
 * Entry flag bits with None at 0; Removed|New combines to 3.
 */
using System;

namespace QuareVel.JALROVEX.Model.FileSystem
{
    [Flags]
    public enum DeviceFileSystemEntryFlag
    {
        None = 0x00000000,
        Removed = 0x00000001,
        New = 0x00000002,
    }
}
