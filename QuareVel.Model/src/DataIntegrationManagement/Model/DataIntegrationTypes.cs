/*
 * Fixed guid identifiers for three integration request kinds. They are static readonly, not const,
 * because a Guid cannot be a compile-time constant.
 */
using System;

namespace QuareVel.DataIntegrationManagement.Model
{
    public static class DataIntegrationTypes
    {
        public static readonly Guid ProcessClientData = new Guid("bc9f6a13-1585-44ee-8996-ec8628731497");
        public static readonly Guid GetClientConfiguration = new Guid("d51dcfef-6644-4e02-bde8-53e9158a03fa");
        public static readonly Guid GetSoftwareUpdate = new Guid("3445709a-6325-4d25-8c8f-b72efa026a49");
    }
}
