#region Using Directives

using System;
using System.ComponentModel;
using System.Linq;
using Himsa.Noah.Modules;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Model;
using QuareVel.Infrastructure.Logging.Services;

#endregion


namespace QuareVel.Connectivity.Noah.Services.Noah
{
    /// <summary>
    /// Class implements encapsulation of Noah event publishing capability.
    /// </summary>
    public class NoahEventPublishingService : IPublishNoahEventsService, ICallbackHandler, IDisposable
    {
        #region Fields

        private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);

        /// <summary>
        /// Kept so that Dispose can detach from the same event publisher this instance subscribed
        /// to.
        /// </summary>
        private readonly IProvideNoahApiAccessService _noahModuleApi;

        private bool _isDisposed;

        #endregion




        #region Events

        /// <summary>
        /// Occurs when the current patient has changed presumably from within another Noah module...
        /// </summary>
        public event EventHandler<EventArgs> PatientChanged;


        /// <summary>
        /// A module has request to change patient...
        /// </summary>
        public event CancelEventHandler  PatientChanging;


        /// <summary>
        /// Noah is about to close...
        /// </summary>
        public event EventHandler<CancelEventArgs> Disconnecting;

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="noahModuleApi">Instance implementation contains information related to the running client host application that is about to run.</param>
        /// <exception cref="ArgumentNullException">
        /// If <paramref name="noahModuleApi"/> is null, a <see cref="ArgumentNullException"/> is thrown.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// If <see cref="IProvideNoahApiAccessService.EventPublisher"/> is <c>null</c>, then an <see cref="InvalidOperationException"/> is thrown.
        /// </exception>
        public NoahEventPublishingService(
         [NotNull] IProvideNoahApiAccessService noahModuleApi)
        {
            if (noahModuleApi == null)
                throw new ArgumentNullException("noahModuleApi");
            // The whole purpose of this class is to relay publisher notifications. Without a
            // publisher no notice could ever arrive, so construction fails instead.
            if(noahModuleApi.EventPublisher == null)
                throw new InvalidOperationException("Noah event publishing service is not available.");

            _noahModuleApi = noahModuleApi;
            if (_noahModuleApi.EventPublisher != null)
            {
                // From here on the publisher holds a reference to this instance until Dispose
                // removes the handler.
                _noahModuleApi.EventPublisher.Notify += OnNoahNotificationEvent;
            }
        }

        #endregion




        #region Event Handlers

        /// <summary>
        /// Only NotifyEventArgs carries a notification type. Any other argument type is ignored. Of
        /// all the types, only a patient change or the closing of patient search is passed on.
        /// Every other type is accepted and left as a no-op.
        /// </summary>
        public void OnNoahNotificationEvent(object sender, EventArgs e)
        {
            var args = e as NotifyEventArgs;
            if(args == null)
                return;

            //http://developer.noahaudiologist.com/modules/Noah_Generic_Modules/_p__n_1_8_api_ga.html#notificationtype
            switch (args.Notification)
            {
                case NotificationType.NOTIFICATION_FIRST_REGISTER:
                    // is send just before the module is registered
                    break;
                case NotificationType.NOTIFICATION_FINISH:
                    // is sent when the module is finishing.
                    // You can use this to close down control panels or in general to clean up before closing.
                    break;
                case NotificationType.NOTIFICATION_PLUGIN_READY:
                    // is sent when the module has been initialized and is ready to run.
                    break;
                case NotificationType.NOTIFICATION_CLEANUP:
                    // finally this is sent when the finish is done and nothing else can be usedresources should be cleaned up now
                    break;
                case NotificationType.NOTIFICATION_MENU_MODIFIED:
                    // is sent when the menu is modified e.g. by a module
                    break;
                case NotificationType.NOTIFICATION_NATIVE_WINDOW_READY:
                    // is sent when noah has initialized the main window so that the handle is now valid for passing to a messagebox e.g.
                    break;
                case NotificationType.NOTIFICATION_ADVANCEDMODE_CHANGED:
                    // is send when the advanced mode is switched on or off
                    break;
                case NotificationType.NOTIFICATION_SESSION_IMPORT:
                    // should a module import something to the session ?
                    break;
                case NotificationType.NOTIFICATION_OPTIONS_CHANGED:
                    // tells that the preferences has been changed
                    break;
                // Both notices raise PatientChanged through BeginInvoke rather than Invoke, so
                // this callback does not wait for the subscriber to finish.
                case NotificationType.NOTIFICATION_PATIENT_CHANGED:
                // fall through
                case NotificationType.NOTIFICATION_SEARCHPATIENT_CLOSED:
                    // indicates the current patient has changed -- there has also been raised a notification about pending disconnect...

                    var patientChanged = PatientChanged;
                    if (patientChanged != null)
                        foreach (EventHandler<EventArgs> handler in patientChanged.GetInvocationList())
                            handler.BeginInvoke(this, EventArgs.Empty, result =>
                            {
                                // A handler's exception is logged here instead of being lost.
                                try { handler.EndInvoke(result); }
                                catch (Exception ex) { Logger.Error(ex, "A patient changed handler failed."); }
                            }, null);
                    break;
                case NotificationType.NOTIFICATION_NEWPATIENT:

                    break;
                case NotificationType.NOTIFICATION_NEXTCONTACT:
                    // next contact for the current patient or search mask is active
                    break;
                case NotificationType.NOTIFICATION_NIGHTLY_CHECK:
                    // user wants to start the nightly check
                    break;
                case NotificationType.NOTIFICATION_QUIT:
                    // should the session be closed ?
                    break;
                case NotificationType.NOTIFICATION_SEARCHPATIENT:
                    // open search mask
                    break;
                case NotificationType.NOTIFICATION_SEARCHPATIENT_RESULTS:
                    // something has changed in the search result grid
                    break;
                case NotificationType.NOTIFICATION_NOFICATION_QUERY_QUIT:
                    // indicates to the module e.g. control panels that Noah wants to disconnect from the last patient
                    break;
                case NotificationType.NOTIFICATION_MODULE_TEST_EXECUTE:
                    // tell the module that it has been called by Noah because an external device has been called (e.g. the Hi scout = call device)
                    break;
                case NotificationType.NOTIFICATION_TEST_RESULTS:
                    // notification when something has changed in the test result grid (e.g. a new test has been finished)
                    break;
                case NotificationType.NOTIFICATION_DEVICES_RESCAN:
                    // a device scan is invoked from within Noah
                    break;
                case NotificationType.NOTIFICATION_COMMUNICATION_CENTER:
                    // a notification is send from Call center when announce and call is called to notify all listeners (after the notification is interpreted by Call center)
                    break;
                case NotificationType.NOTIFICATION_INFOLINE_CHANGED:
                    // an event in the infoline has happened like changing the visibility or loading an info file in it
                    break;
                case NotificationType.NOTIFICATION_MEASURED_THRESHOLDS_1:
                    // an audiogram has been returned from dampening test or measurement
                    break;
                case NotificationType.NOTIFICATION_INFO_BANNER_UPDATE:
                    // a new info banner state is sent
                    break;
                case NotificationType.NOTIFICATION_TEST_DELETED:
                    // a test has been deleted from within Noah
                    break;
            }
        }

        #endregion




        #region Implementation of IPublishNoahEventsService

        /// <summary>
        /// Publish a synchronous event asking if patient
        /// can be changed - raise a <see cref="PatientChanging"/> event.
        /// </summary>
        /// <returns>True if patient can be changed, false otherwise.</returns>
        public bool CanSwitchPatient()
        {
            // Cancel starts out false, so with no subscribers the switch is allowed. All handlers
            // share one args object in subscription order, so a later handler can overwrite an
            // earlier veto.
            var args = new CancelEventArgs();
            PatientChanging?.Invoke(this, args);
            if (args.Cancel)
                return false;
            return true;
        }


        /// <summary>
        /// Publish a synchronous event asking if Noah can close
        /// - Noah is about to close - raise a <see cref="Disconnecting"/> event.
        /// </summary>
        /// <returns>True if Noah may disconnect, false otherwise.</returns>
        public bool AcceptToDisconnect()
        {
            // Same veto rule as CanSwitchPatient: with no subscribers Noah may disconnect, and the
            // last handler to set Cancel decides.
            var args = new CancelEventArgs(false);
            Disconnecting?.Invoke(this, args);
            return !args.Cancel;
        }

        #endregion




        #region Implementation of IDisposable

        /// <summary>
        /// Dispose of resources acquired by class instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;


            // The publisher is read from the API again and detached at most once, because the
            // disposed flag stops any repeat. After this the publisher no longer calls into this
            // instance.
            var noahModuleApi = _noahModuleApi.EventPublisher;
            if(disposing && noahModuleApi != null)
                noahModuleApi.Notify -= OnNoahNotificationEvent;

            _isDisposed = true;
        }

        #endregion
    }
}
