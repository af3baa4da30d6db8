/*
 * When synchronization is available, implicitly numbered 0 to 2 with Always first.
 */
namespace QuareVel.InstrumentManagement.Model
{
    public enum InstrumentSynchronizationAvailabilityRule
    {
        Always,
        RegisteredInstrumentsOnly,
        OnlyTestPassResultSynchronizationAllowed
    }
}
