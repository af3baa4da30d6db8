/*
 * Each access builds a fresh Guid from its fixed literal, so every call returns an equal value.
 */
using System;

namespace QuareVel.ANNA.Dto.SystemMaintenance
{
    public class SystemMaintenanceManagementMessageIds
    {
        public static Guid CategoryId => new Guid("33E25E9A-028A-46FE-A472-D58D8E4495E2");

        public static Guid DataStorePackingFailed => new Guid("EFA068EA-D564-47E9-9F55-B5377D1B8F3B");
    }
}
