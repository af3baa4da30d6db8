/*
 * Pairs an instrument's data deletion rule with its synchronization availability rule, both as
 * settable enums.
 */
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvideDataManagementRule
    {
        InstrumentDataDeletionRule DataDeletionRule { get; set; }
        InstrumentSynchronizationAvailabilityRule SynchronizationAvailabilityRule { get; set; }
    }
}
