/*
 * Describes one risk indicator record: its id, language ids for its name and description, a code,
 * nullable flags, an order number and timestamps.
 */
using System;

namespace QuareVel.RiskIndicatorManagement.Model;

public class RiskIndicator : IProvideEntityWithId
{
    /// <summary>
    /// This is the only property that is not virtual, so subclasses cannot override it.
    /// </summary>
    public bool IsRiskIndicatorInUse { get; set; }

    public virtual Guid Id { get; set; }

    public virtual string NameLanguageId { get; set; }

    public virtual string DescriptionLanguageId { get; set; }

    public virtual string Code { get; set; }

    public virtual bool? IsActive { get; set; }

    public virtual bool? PreventScreening { get; set; }

    public virtual int? OrderNumber { get; set; }

    public virtual DateTime Created { get; set; }

    public virtual DateTime Modified { get; set; }

    [Obsolete]
    public virtual DateTime? Archived { get; set; }
}
