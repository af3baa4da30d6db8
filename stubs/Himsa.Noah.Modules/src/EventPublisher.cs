// Stand-in for HIMSA's Noah module API: notifications the in-process host sends to a connected
// module.
using System;

namespace Himsa.Noah.Modules
{
    /// <summary>
    /// The host raises Notify on each connected module's publisher, passing a NotifyEventArgs with
    /// the notification kind. Because the event is declared as a plain EventHandler, handlers must
    /// cast the arguments to read that kind.
    /// </summary>
    public enum NotificationType
    {
        NOTIFICATION_FIRST_REGISTER,
        NOTIFICATION_FINISH,
        NOTIFICATION_PLUGIN_READY,
        NOTIFICATION_CLEANUP,
        NOTIFICATION_MENU_MODIFIED,
        NOTIFICATION_NATIVE_WINDOW_READY,
        NOTIFICATION_ADVANCEDMODE_CHANGED,
        NOTIFICATION_SESSION_IMPORT,
        NOTIFICATION_OPTIONS_CHANGED,
        NOTIFICATION_PATIENT_CHANGED,
        NOTIFICATION_SEARCHPATIENT_CLOSED,
        NOTIFICATION_NEWPATIENT,
        NOTIFICATION_NEXTCONTACT,
        NOTIFICATION_NIGHTLY_CHECK,
        NOTIFICATION_QUIT,
        NOTIFICATION_SEARCHPATIENT,
        NOTIFICATION_SEARCHPATIENT_RESULTS,
        NOTIFICATION_NOFICATION_QUERY_QUIT,
        NOTIFICATION_MODULE_TEST_EXECUTE,
        NOTIFICATION_TEST_RESULTS,
        NOTIFICATION_DEVICES_RESCAN,
        NOTIFICATION_COMMUNICATION_CENTER,
        NOTIFICATION_INFOLINE_CHANGED,
        NOTIFICATION_MEASURED_THRESHOLDS_1,
        NOTIFICATION_INFO_BANNER_UPDATE,
        NOTIFICATION_TEST_DELETED
    }

    public class NotifyEventArgs : EventArgs
    {
        public NotifyEventArgs(NotificationType notification)
        {
            Notification = notification;
        }

        public NotificationType Notification { get; }
    }

    public class EventPublisher
    {
        public event EventHandler Notify;

        internal void Publish(NotificationType notification) => Notify?.Invoke(this, new NotifyEventArgs(notification));
    }
}
