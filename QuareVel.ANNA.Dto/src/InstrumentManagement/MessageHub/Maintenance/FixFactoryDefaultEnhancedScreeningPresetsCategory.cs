/*
 * Two outcome codes fixed at 600 and 601, independent of declaration order.
 */
namespace QuareVel.ANNA.Dto.InstrumentManagement.MessageHub.Maintenance
{
    public enum FixFactoryDefaultEnhancedScreeningPresetsCategory
    {
        NoPresetsAffected = 600,
        AffectedPresetsUpdated = 601
    }
}
