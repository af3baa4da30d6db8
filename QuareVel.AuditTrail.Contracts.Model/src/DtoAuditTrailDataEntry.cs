/*
 * Extends a data entry with a list of fields, starting either empty or from a copy of another
 * entry's properties.
 */
using System.Collections.Generic;

namespace QuareVel.AuditTrail.Contracts.Model
{
    public sealed class DtoAuditTrailDataEntry : AuditTrailDataEntry
    {
        public IEnumerable<AuditTrailEntityField> Fields { get; set; }

        /// <summary>
        /// Fields starts as a shared empty array, never null, until a caller assigns it.
        /// </summary>
        public DtoAuditTrailDataEntry() => Fields = System.Array.Empty<AuditTrailEntityField>();

        public DtoAuditTrailDataEntry(AuditTrailDataEntry entry)
            : this()
        {
            // this() has already set Fields to empty, so the copy leaves Fields empty; a null
            // entry throws NullReferenceException here.
            Id = entry.Id;
            SessionId = entry.SessionId;
            Sequence = entry.Sequence;
            Operation = entry.Operation;
            EntityName = entry.EntityName;
            SubEntity = entry.SubEntity;
        }
    }
}
