/*
 * Static properties parse a fixed Guid literal on every read, so each read yields an equal value
 * usable in comparisons.
 */
using System;

namespace QuareVel.ANNA.Dto.SystemRecoveryManagement
{
    public class SystemRecoveryManagementMessageIds
    {
        public static Guid CategoryId => new Guid("A8F4B18C-6EF0-444B-B4CC-7F689BA8DE52");

        public static Guid DataStoreBackupFolderMissing => new Guid("DD10BAB3-1573-42E0-97E4-4BC47CB368DE");

        public static Guid DataStoreBackupFailed => new Guid("0475D81C-5886-458D-B14C-5596E9BC4E7E");
    }
}
