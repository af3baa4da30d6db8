/*
 * Combo box editor that swaps in UserProfileComboBoxEditStrategy, which lets each item decide
 * whether it is enabled.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.EditStrategy;

namespace QuareVel.ANNA.Modules.UserAndProfile.Helpers
{
    public class UserProfileComboBoxEdit : ComboBoxEdit
    {
        protected override EditStrategyBase CreateEditStrategy()
        {
            return new UserProfileComboBoxEditStrategy(this);
        }
    }
}
