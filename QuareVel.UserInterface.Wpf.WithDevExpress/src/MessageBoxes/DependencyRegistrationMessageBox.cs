/*
 * Registers the message box service implementation, the message box window and its view model with
 * the given type registration service, each per dependency. A null service throws
 * ArgumentNullException before anything is registered.
 */
using System;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.MessagesBoxes;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.MessageBoxes
{
    internal class DependencyRegistrationMessageBox
    {
        #region Public Methods

        public static void Register(ITypeRegistrationService typeRegistrationService)
        {
            if (typeRegistrationService == null)
            {
                throw new ArgumentNullException(nameof(typeRegistrationService));
            }

            typeRegistrationService.TryRegisterTypeAsPerDependency<IProvideMessageBoxService, MessageBoxService>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MessageBoxWindow, MessageBoxWindow>();
            typeRegistrationService.TryRegisterTypeAsPerDependency<MessageBoxWindowViewModel, MessageBoxWindowViewModel>();
        }

        #endregion Public Methods
    }
}
