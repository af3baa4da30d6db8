/*
 * Decides for each combo box item whether it is enabled: an
 * EnableableBindableNameValueObject<String,Guid> item uses its own IsEnabled flag, and any other
 * item keeps the base answer.
 */
using System;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.EditStrategy;
using QuareVel.ANNA.UserInterface.Models;

namespace QuareVel.ANNA.Modules.UserAndProfile.Helpers
{
    public class UserProfileComboBoxEditStrategy : ComboBoxEditStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserProfileComboBoxEditStrategy"/> class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public UserProfileComboBoxEditStrategy(ComboBoxEdit editor) : base(editor)
        {

        }

        protected override bool IsEnabledContainer(int controllerIndex)
        {
            var item = ItemsProvider.GetItemByControllerIndex(controllerIndex, null);

            var unavailableUserProfileOption = item as EnableableBindableNameValueObject<String,Guid>;
            // Example: an option with IsEnabled false yields false; a string item, or one with
            // other type arguments, casts to null and so uses the base answer.
            return unavailableUserProfileOption?.IsEnabled ?? base.IsEnabledContainer(controllerIndex);
        }
    }
}
