/*
 * Pairs one session with its entries; both properties start null.
 */
using System.Collections.Generic;

namespace QuareVel.AuditTrail.Contracts.Model
{
    public class DtoAuditTrailInformation
    {
        public AuditTrailSession Session { get; set; }

        public IEnumerable<DtoAuditTrailDataEntry> Entries { get; set; }
    }
}
