using System;
using System.ComponentModel;

namespace QuareVel.Nora.Connectivity.Contracts.Services
{
    /// <summary>
    /// Disposable, so subscribers should be detached by disposing the publisher when done.
    /// </summary>
    public interface IPublishExternalSystemNotificationsService : System.IDisposable
    {
        /// <summary>
        /// Raised, when an external patient is changing. Can be cancelled.
        /// </summary>
        event CancelEventHandler ExternalPatientChanging;
        /// <summary>
        ///     Raised, when the external patient has changed.
        /// </summary>
        event EventHandler<EventArgs> ExternalPatientChanged;
        /// <summary>
        ///     Raised, just before the external system requests a shutdown. <c>e.Cancel</c> can be used to optionally cancel a
        ///     shutdown request.
        /// </summary>
        event CancelEventHandler ExternalSystemRequestsShutdown;
    }
}
