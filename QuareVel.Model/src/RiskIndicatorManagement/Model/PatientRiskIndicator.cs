/*
 * Links one patient to one risk indicator, with an optional value and timestamps. The value is
 * stored as a nullable short and read back as a typed enum.
 */
using System;
using System.Diagnostics;
using QuareVel.PatientManagement.Contracts.Model;

namespace QuareVel.RiskIndicatorManagement.Model;

[DebuggerDisplay("{RiskIndicatorId}: {RiskIndicatorValue}")]
public class PatientRiskIndicator : IProvidePatientReference
{
    public virtual Guid PatientId { get; set; }

    public virtual Guid RiskIndicatorId { get; set; }

    public virtual short? RiskIndicatorValue { get; set; }

    public RiskIndicatorValueType? EPatientRiskIndicatorValue
    {
        // A null short gives a null enum. Any other number is cast straight across, so a number
        // with no named member comes back as an unnamed enum value.
        get => this.RiskIndicatorValue.HasValue ? (RiskIndicatorValueType)this.RiskIndicatorValue.Value : default(RiskIndicatorValueType?);
        set => this.RiskIndicatorValue = (short?)value;
    }

    public virtual DateTime Created { get; set; }

    public virtual DateTime Modified { get; set; }
}
