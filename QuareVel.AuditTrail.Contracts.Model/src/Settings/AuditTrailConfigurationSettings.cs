/*
 * Holds an audit-trail on/off switch and a list of component Guids to skip; each new instance
 * starts enabled with an empty, mutable list.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.AuditTrail.Contracts.Model.Settings
{
    public class AuditTrailConfigurationSettings
    {
        public bool EnableAuditTrail { get; set; }

        public IEnumerable<Guid> SkippedAuditTrailComponents { get; set; }

        public AuditTrailConfigurationSettings()
        {
            EnableAuditTrail = true;
            SkippedAuditTrailComponents = new List<Guid>();
        }
    }
}
