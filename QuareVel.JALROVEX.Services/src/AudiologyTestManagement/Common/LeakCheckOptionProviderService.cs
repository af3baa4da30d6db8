/*
 * Turns a nullable leak-check value into display text: not applicable, enabled or disabled.
 */
using QuareVel.JALROVEX.Services.Resources;

namespace QuareVel.JALROVEX.Services.AudiologyTestManagement.Common;

internal class LeakCheckOptionProviderService : Contracts.AudiologyTestManagement.Common.IProvideLeakCheckOptionService
{
    public string GetLeakCheckTypeName(int? leakCheckValue)
    {
        if (leakCheckValue == null)
        {
            return StringResources.Common_NotApplicable;
        }

        // Only exactly 1 counts as enabled; 0, 2 or a negative number all read as disabled.
        return leakCheckValue != 1
            ? StringResources.Common_Disabled
            : StringResources.Common_Enabled;
    }
}
