/*
 * Flags for what a device may synchronize, using bits 0 to 8 (values 1 to 256) with None as 0.
 * Single permissions combine by OR into one value.
 */
using System;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    [Flags]
    public enum DeviceSynchronizationOption
    {
        None = 0,
        IsFirmwareUpdateAllowed = 1 << 0,
        IsDockingStationUploadAllowed = 1 << 1,
        IsDeviceConfigurationUploadAllowed = 1 << 2,

        IsPatientDataUploadAllowed = 1 << 3,

        IsPatientTestDataUploadAllowed = 1 << 4,

        /// <summary>
        /// Combined member: 8 | 16 = 24, so HasFlag on it is true only when both the patient and
        /// the test upload bits are set.
        /// </summary>
        IsPatientAndTestDataUploadAllowed =
            IsPatientDataUploadAllowed |
            IsPatientTestDataUploadAllowed,

        IsPatientDataDownloadAllowed = 1 << 5,

        IsPatientTestDataDownloadAllowed = 1 << 6,

        IsPatientAndTestDataDownloadAllowed =
            IsPatientDataDownloadAllowed |
            IsPatientTestDataDownloadAllowed,

        IsLockUsersSupported = 1 << 7,
        IsUnlockUsersSupported = 1 << 8,
        /// <summary>
        /// Lock plus unlock gives 128 | 256 = 384.
        /// </summary>
        IsLockUnlockUsersSupported = IsLockUsersSupported | IsUnlockUsersSupported
    }
}
