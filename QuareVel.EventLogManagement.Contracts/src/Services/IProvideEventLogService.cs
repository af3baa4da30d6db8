using System;
using QuareVel.EventLogManagement.Model;

namespace QuareVel.EventLogManagement.Contracts.Services;

/// <summary>
/// Writes predefined messages into the current event log; a sub-log begun here stays current until
/// it is disposed.
/// </summary>
public interface IProvideEventLogService
{
    void Add(PredefinedEventLogMessageType predefinedEventLogMessageType, EventSeverity severity, string[] data = null, Exception x = null);

    void AddInformation(PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null);

    void AddWarning(PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null);

    void AddError(PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null);

    void SetSummary(PredefinedEventLogMessageType predefinedEventLogMessageType);

    IProvideEventLogService BeginSubEventLog(string name = null);

    int CountSeverityTypes(EventSeverity severity);
}
