using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.EditStrategy;
using QuareVel.ANNA.UserInterface.Models;
using System;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Helpers
{
	/// <summary>
	/// User profile ComboBox.
	/// </summary>
	public class UserProfileComboBoxEdit : ComboBoxEdit
	{
		/// <inheritdoc />
		protected override EditStrategyBase CreateEditStrategy()
		{
			return new UserProfileComboBoxEditStrategy(this);
		}
	}

	/// <summary>
	/// Overwrites the editor strategy of user profile ComboBox.
	/// </summary>
	public class UserProfileComboBoxEditStrategy : ComboBoxEditStrategy
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public UserProfileComboBoxEditStrategy(ComboBoxEdit editor) : base(editor)
		{ }

		/// <inheritdoc />
		protected override bool IsEnabledContainer(int controllerIndex)
		{
			// Items of another type fall back to the default enabled state.
			var containerValue = ItemsProvider.GetItemByControllerIndex(controllerIndex, null);
			// Disabled profiles still appear in the list but cannot be selected.
			if (containerValue is EnableableBindableNameValueObject<string, Guid> item)
				return item.IsEnabled;

			return base.IsEnabledContainer(controllerIndex);
		}
	}
}
