/*
 * Identifies which part of the application produced a message-hub summary.
 */
namespace QuareVel.ANNA.Application.MessageHub.Model;

public enum AnnaMessageSource
{
    Unknown = 0,
    Backup = 1,
    Maintenance = 2,
    Notification = 3,
    DataExchange = 4,
    DeviceSynchronization = 5,
}
