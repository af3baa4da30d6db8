/*
 * Holds one audit-trail record: an operation kind, an entity name, an optional sub-entity Guid,
 * and a session Guid with an integer sequence; every property is virtual and settable.
 */
using System;
using System.Diagnostics;

namespace QuareVel.AuditTrail.Contracts.Model
{
    [DebuggerDisplay("EntityName = {" + nameof(EntityName) + "} Operation = {" + nameof(Operation) + "}")]
    public class AuditTrailDataEntry
    {
        public virtual Guid Id { get; set; }

        public virtual Guid SessionId { get; set; }

        public virtual int Sequence { get; set; }

        public virtual AuditTrailOperation Operation { get; set; }

        public virtual string EntityName { get; set; }

        public virtual Guid? SubEntity { get; set; }
    }
}
