using System;

namespace QuareVel.EventLogManagement.Model
{
    /// <summary>
    /// One entry of an <see cref="EventLog"/>; Data holds the XML-serialized string array of the entry.
    /// </summary>
    public class EventInformation
    {
        public Guid EventLogId { get; set; }

        public EventSeverity ESeverity { get; set; }

        public DateTime TimeStamp { get; set; }

        public int PredefinedEventId { get; set; }

        public string Text { get; set; }

        public byte[] Data { get; set; }
    }
}
