/*
 * Gives the rest of the application UI helpers tied to the WPF App: an error message box over the
 * main window, shutdown with an exit code, and the response to an unhandled exception. The message
 * box and shutdown go through the app's Dispatcher.Invoke, so they run on the UI thread. Unhandled
 * exceptions are sorted by type: during logoff, or for two SQL error codes, nothing is shown;
 * database errors show a connection-lost dialog and count as handled; anything else shows a
 * general error, asks for recovery to be recommended and is reported as not handled.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using QuareVel.ANNA.Application.Resources;
using QuareVel.ANNA.Services.Contracts.ApplicationManagement;
using QuareVel.ApplicationManagement.Contracts.Services;
using QuareVel.UserInterface.Contracts.Application;

namespace QuareVel.ANNA.Application
{
    internal sealed class ApplicationHelperProviderService : IProvideApplicationHelperService, IProvideUnhandledExceptionHelperService
    {
        private readonly IApplicationSystemInformationService      _applicationSystemInformationService;
        private readonly IProvideDataStoreRecoveryInformationService _dataStoreRecoveryInformationService;
        private readonly App                                         _app;

        public ApplicationHelperProviderService(App app, IApplicationSystemInformationService applicationSystemInformationService, IProvideDataStoreRecoveryInformationService dataStoreRecoveryInformationService)
        {
            _app = app ?? throw new ArgumentNullException(nameof(app));
            _applicationSystemInformationService  = applicationSystemInformationService  ?? throw new ArgumentNullException(nameof(applicationSystemInformationService));
            _dataStoreRecoveryInformationService = dataStoreRecoveryInformationService ?? throw new ArgumentNullException(nameof(dataStoreRecoveryInformationService));
        }

        #region IProvideApplicationHelperService

        /// <summary>
        /// Blocks until the box is closed on the UI thread. If there is no main window yet, the box
        /// cannot be parented and an ApplicationException is raised through Invoke. If Dispatcher
        /// is null, nothing is shown.
        /// </summary>
        public void DisplayMessageBox(string message)
        {
            void InternalDisplayMessageBox()
            {
                if (_app.MainWindow == null)
                    throw new ApplicationException($"{nameof(ApplicationHelperProviderService)}: Application {nameof(App.MainWindow)} is null");

                var applicationInformation = _applicationSystemInformationService.Get();

                ThemedMessageBox.Show
                (
                    _app.MainWindow,
                    applicationInformation.ApplicationTitle ?? "",
                    message,
                    MessageBoxButton.OK,
                    MessageBoxResult.OK,
                    MessageBoxImage.Error
                );
            }

            _app.Dispatcher?.Invoke(InternalDisplayMessageBox);
        }

        void IProvideApplicationHelperService.ShutDown(int exitCode) => ShutDown(exitCode);

        #endregion

        #region IProvideUnhandledExceptionHelperService

        public bool IsApplicationPreparingToLogoff { get; set; }

        /// <summary>
        /// Returns true when the exception counts as handled and false when it does not.
        /// </summary>
        public bool HandleUnhandledException(System.Exception exception)
        {
            if (IsApplicationPreparingToLogoff)
                return true;

            // Each check looks at the inner exception first and then at the exception itself, so a
            // wrapper one level deep is still recognised. A null exception matches nothing and
            // ends at the general error.
            var dataStoreException = (exception?.InnerException as QuareVel.DataStore.Contracts.Model.DataStoreException) ?? (exception as QuareVel.DataStore.Contracts.Model.DataStoreException);
            var vistaDbException   = (exception?.InnerException as VistaDB.Diagnostic.VistaDBException) ?? (exception as VistaDB.Diagnostic.VistaDBException);
            var sqlException       = (exception?.InnerException as Microsoft.Data.SqlClient.SqlException) ?? (exception as Microsoft.Data.SqlClient.SqlException);

            // These two SQL Class/Number pairs are treated as handled and show no dialog.
            if ((sqlException?.Class == 11 && sqlException.Number == 0) ||
                (sqlException?.Class == 16 && sqlException.Number == 3980))
                return true;

            if (dataStoreException != null || vistaDbException != null || sqlException != null)
            {
                // Unlike DisplayMessageBox, the dialogs here have no owner window and are shown on
                // the calling thread.
                ThemedMessageBox.Show
                (
                    StringResources.Application_Dialog_Error,
                    StringResources.ApplicationFailure_DatabaseConnectionLost,
                    MessageBoxButton.OK
                );

                return true;
            }

            ThemedMessageBox.Show
            (
                StringResources.ApplicationFailure_DialogTitle,
                string.Format(StringResources.ApplicationFailure_GeneralError, Environment.NewLine),
                MessageBoxButton.OK
            );

            // Only this non-database path recommends recovery.
            _dataStoreRecoveryInformationService.RecommendRecovery();

            return false;
        }

        void IProvideUnhandledExceptionHelperService.ShutDown(int exitCode) => ShutDown(exitCode);

        #endregion
        
        /// <summary>
        /// Both interfaces' ShutDown methods land here. If Dispatcher is null, the shutdown is
        /// skipped.
        /// </summary>
        private void ShutDown(int exitCode)
        {
            void InternalShutDown() => _app.Shutdown(exitCode);

            _app.Dispatcher?.Invoke(InternalShutDown);
        }
    }
}
