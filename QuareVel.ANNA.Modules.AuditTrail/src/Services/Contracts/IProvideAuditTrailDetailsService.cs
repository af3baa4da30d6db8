/*
 * Contract for a service that exposes a predicate over raw audit trail records and turns those
 * records into list view items.
 */
using System;
using System.Collections.Generic;

using QuareVel.ANNA.Modules.AuditTrail.Models;
using QuareVel.AuditTrail.Contracts.Model;

namespace QuareVel.ANNA.Modules.AuditTrail.Services.Contracts
{
    public interface IProvideAuditTrailDetailsService
    {
        Func<DtoAuditTrailInformation, Boolean> Filter { get; }

        IEnumerable<AuditTrailListViewItemModel> GetViewItems(IEnumerable<DtoAuditTrailInformation> auditTrailData);
    }
}
