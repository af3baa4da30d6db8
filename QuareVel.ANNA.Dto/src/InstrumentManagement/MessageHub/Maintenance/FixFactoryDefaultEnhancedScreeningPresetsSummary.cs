/*
 * Summary codes with explicit, gapped values: Empty is 0, then 100, 150, 200.
 */
namespace QuareVel.ANNA.Dto.InstrumentManagement.MessageHub.Maintenance
{
    public enum FixFactoryDefaultEnhancedScreeningPresetsSummary
    {
        Empty = 0,
        Successfully = 100,
        Skipped = 150,
        Failed = 200
    }
}
