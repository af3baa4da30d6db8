/*
 * Holds one audit-trail session: its Guid, an origin Guid, a timestamp, and an optional user Guid
 * with a login name; every property is virtual and settable.
 */
using System;
using System.Diagnostics;

namespace QuareVel.AuditTrail.Contracts.Model
{
    [DebuggerDisplay("Timestamp = {" + nameof(Timestamp) + "} UserLoginName = {" + nameof(UserLoginName) + "}")]
    public class AuditTrailSession
    {
        public virtual Guid Id { get; set; }

        public virtual Guid Origin { get; set; }

        public virtual DateTime Timestamp { get; set; }

        public virtual Guid? UserId { get; set; }

        public virtual string UserLoginName { get; set; }
    }
}
