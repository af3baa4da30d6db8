/*
 * Contract extending the Noah callback handler with patient-changed, cancellable patient-changing
 * and cancellable disconnecting events, plus an OnNoahNotificationEvent handler method.
 */
using System;
using System.ComponentModel;
using Himsa.Noah.Modules;

namespace QuareVel.Connectivity.Noah.Contracts.Services
{
    public interface IPublishNoahEventsService : ICallbackHandler
    {
        event EventHandler<EventArgs> PatientChanged;
        event CancelEventHandler PatientChanging;
        event EventHandler<CancelEventArgs> Disconnecting;
        void OnNoahNotificationEvent(object sender, EventArgs e);
    }
}
