/*
 * An event log tree: its entries and child logs are kept in observable collections, so a bound
 * view is notified of each append.
 */
using System;
using System.Collections.ObjectModel;

namespace QuareVel.EventLogManagement.Model
{
    /// <summary>
    /// A log of events: its own entries plus nested child logs.
    /// </summary>
    public class EventLog
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public int PredefinedSummaryId { get; set; }

        public ObservableCollection<EventInformation> EventInformations { get; set; }

        public ObservableCollection<EventLog> ChildEventLogs { get; set; }

        /// <summary>
        /// Both collections start null, so they must be assigned before Add or AddChild, which only
        /// append.
        /// </summary>
        public void Add(EventInformation eventInformation)
        {
            EventInformations.Add(eventInformation);
        }

        public void AddChild(EventLog childEventLog)
        {
            ChildEventLogs.Add(childEventLog);
        }
    }
}
