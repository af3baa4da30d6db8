/*
 * Holds one named string value with its own Guid and a DataEntryId Guid; every property is virtual
 * and settable.
 */
using System;
using System.Diagnostics;

namespace QuareVel.AuditTrail.Contracts.Model
{
    [DebuggerDisplay("Name = {" + nameof(Name) + "} Value = {" + nameof(Value) + "}")]
    public class AuditTrailEntityField
    {
        public virtual Guid Id { get; set; }

        public virtual Guid DataEntryId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Value { get; set; }
    }
}
