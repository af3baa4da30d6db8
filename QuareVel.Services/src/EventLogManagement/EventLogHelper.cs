/*
 * Records severity-tagged entries on an event log tree, counts or detects severities across that
 * tree, and renders it as text. Add turns an optional exception and an optional string array into
 * XML blobs with an XmlSerializer over string[]. It then hands one or two EventInformation entries
 * to the log. The counting methods read EventInformations and, except NumberOf, recurse through
 * ChildEventLogs. Dump builds a private EventLogDumpList that flattens every entry of the tree
 * into one set, and GetAsText sorts those entries by timestamp and decodes each blob with
 * DeserializeDataBlob. Serialization failures go to the shared Logger and leave the blob null
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using QuareVel.Extensions;
using QuareVel.EventLogManagement.Model;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Services;

namespace QuareVel.EventLogManagement
{
    public static class EventLogHelper
    {
        /// <summary>
        /// Adds one entry for text and data, and when an exception is passed it first adds a
        /// separate entry for it, so such a call adds two entries. The first entry carries
        /// exception.Message and the serialized exception; the second carries text, the data blob
        /// and the predefined id. Both get the same severity and each gets its own DateTime.Now
        /// stamp.
        /// </summary>
        public static void Add(EventLog eventLog, EventSeverity severity, [Localizable(true)] string text, Exception exception = null, string[] data = null, PredefinedEventLogMessageType predefinedEventLogMessageType = 0)
        {
            if (eventLog == null)
            {
                throw new ArgumentNullException(nameof(eventLog));
            }

            // Checked up front as a precondition even though entries go in through eventLog.Add; a
            // log made by Create always passes this check.
            if (eventLog.EventInformations == null)
            {
                throw new ArgumentNullException("EventInformations");
            }

            byte[] exceptionData = null;

            if (exception != null)
            {
                try
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(string[]));
                    // The blob is the XML of a one-element array holding exception.ToString(), so
                    // the stack trace and inner exceptions are kept, not only the message.
                    string[] flattenException = FlatException(exception);
                    if (flattenException != null && flattenException.Length > 0)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        xmlSerializer.Serialize(memoryStream, flattenException);

                        exceptionData = memoryStream.ToArray();
                    }
                }
                catch (Exception serializationException)
                {
                    // A serialization failure is logged and swallowed, and the exception entry is
                    // still added, with a null Data.
                    Logger.Error(serializationException, "Failure while serializing exception for event log");
                }

                // This entry leaves PredefinedEventId unassigned, so predefinedEventLogMessageType
                // is recorded only on the second entry.
                var eventInformation = new EventInformation()
                    { ESeverity = severity, Text = exception.Message, Data = exceptionData, EventLogId = eventLog.Id, TimeStamp = DateTime.Now};
                eventLog.Add(eventInformation);
            }

            byte[] blob = null;

            // Only a non-null array is serialized; an empty array still produces a blob.
            if (data != null)
            {
                try
                {
                    MemoryStream memoryStream = new MemoryStream();
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(string[]));

                    xmlSerializer.Serialize(memoryStream, data);
                    blob = memoryStream.ToArray();
                }
                catch (Exception serializationException)
                {
                    Logger.Error(serializationException, "Failure while serializing data blob for event log");
                }
            }

            // This entry is added on every call, including calls that passed an exception, and its
            // Text is null when the call came through the overload that takes only a predefined
            // message type.
            var eventInformations = new EventInformation()
                { ESeverity = severity, Text = text, Data = blob, PredefinedEventId = (int)predefinedEventLogMessageType, EventLogId = eventLog.Id, TimeStamp = DateTime.Now };

            eventLog.Add(eventInformations);
        }

        /// <summary>
        /// Wraps the exception's full ToString() output in a single-element array so it fits the
        /// same string[] serializer used for data blobs; null input gives null.
        /// </summary>
        private static string[] FlatException(Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            return new string[] { exception.ToString() };
        }

        /// <summary>
        /// Shortcut for entries identified only by a predefined message type: it passes null text
        /// and forwards data and the exception, so an exception still produces the extra exception
        /// entry.
        /// </summary>
        public static void Add(EventLog eventLog, EventSeverity severity, PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null)
        {
            Add(eventLog, severity, null, x, data, predefinedEventLogMessageType);
        }

        /// <summary>
        /// Sums matches at this level and, recursively, in every descendant log, while null logs,
        /// entries and children add nothing. Example: a root with two Error entries and one child
        /// holding one Error and one Warning gives 3 for Error.
        /// </summary>
        public static int CountSeverityTypes(EventLog eventLog, EventSeverity severityLevel)
        {
            int returnValue = 0;

            if (eventLog == null)
            {
                return returnValue;
            }

            if (eventLog.EventInformations != null && eventLog.EventInformations.Any())
            {
                returnValue += eventLog.EventInformations.Count(e =>
                {
                    if (e != null)
                    {
                        return e.ESeverity == severityLevel;
                    }
                    return false;
                });
            }

            if (eventLog.ChildEventLogs == null)
            {
                return returnValue;
            }

            foreach (var childEventLog in eventLog.ChildEventLogs)
            {
                if (childEventLog != null)
                {
                    returnValue += CountSeverityTypes(childEventLog, severityLevel);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns true as soon as this level has a match, without visiting children; otherwise it
        /// ORs together the results of every child subtree. A null child yields false through the
        /// null check at the top of the recursive call.
        /// </summary>
        public static bool ContainsAny(EventLog eventLog, EventSeverity severityLevel)
        {
            if (eventLog == null)
                return false;

            bool returnValue = false;
            if (eventLog.EventInformations != null && eventLog.EventInformations.Any())
            {
                returnValue = eventLog.EventInformations.Any(e =>
                {
                    if (e != null)
                    {
                        return e.ESeverity == severityLevel;
                    }
                    return false;
                });
            }

            if (returnValue || eventLog.ChildEventLogs == null)
            {
                return returnValue;
            }

            foreach (var childEventLog in eventLog.ChildEventLogs)
            {
                returnValue |= ContainsAny(childEventLog, severityLevel);
            }
            return returnValue;
        }

        /// <summary>
        /// Counts only the log's own entries and ignores ChildEventLogs. For a root with two Error
        /// entries and a child with one, it returns 2, where CountSeverityTypes returns 3.
        /// </summary>
        public static int NumberOf(EventLog eventLog, EventSeverity severityLevel)
        {
            if (eventLog?.EventInformations == null)
            {
                return 0;
            }

            int count = eventLog.EventInformations.Count(e =>
            {
                if (e != null)
                {
                    return e.ESeverity == severityLevel;
                }
                return false;
            });

            return count;
        }

        /// <summary>
        /// Gives a fresh log with a new Guid and empty, non-null collections, so it meets the
        /// precondition that Add checks.
        /// </summary>
        public static EventLog Create()
        {
            return new EventLog{ Id = Guid.NewGuid(), EventInformations = new ObservableCollection<EventInformation>(), ChildEventLogs = new ObservableCollection<EventLog>()};
        }

        /// <summary>
        /// Flattens a log tree into one collection of entries for text output; parents and children
        /// are not grouped, because GetAsText sorts everything by timestamp.
        /// </summary>
        private class EventLogDumpList
        {
            private class EventLogDumpEntry
            {
                public DateTime TimeStamp { get; set; }

                public EventInformation Entry { get; set; }

                public int NestedLevel { get; set; }
            }

            /// <summary>
            /// The entry class defines no equality, so the set compares by reference and every Add
            /// makes a new member.
            /// </summary>
            private HashSet<EventLogDumpEntry> Entries { get; set; }

            public EventLogDumpList(EventLog eventLog)
            {
                if (eventLog == null)
                {
                    throw new ArgumentNullException(nameof(eventLog));
                }

                Entries = new HashSet<EventLogDumpEntry>();

                // A log with no entries and no children leaves Entries empty, so GetAsText returns
                // an empty string.
                if (eventLog.EventInformations == null || !eventLog.EventInformations.Any())
                {
                    if (eventLog.ChildEventLogs == null || !eventLog.ChildEventLogs.Any())
                    {
                        return;
                    }
                }

                Add(eventLog);
            }

            private void AddRange(IEnumerable<EventInformation> eventInformationList)
            {
                if (eventInformationList == null)
                {
                    throw new ArgumentNullException(nameof(eventInformationList));
                }

                var informations = eventInformationList as EventInformation[] ?? eventInformationList.ToArray();
                if (!informations.Any())
                {
                    return;
                }

                // Null entries are skipped because Add(EventInformation) throws on null. The
                // timestamp ordering does not carry into the HashSet; the output order comes from
                // the sort in GetAsText.
                foreach (var information in informations.Where(e => e != null).OrderBy(e => e.TimeStamp))
                {
                    Add(information);
                }
            }

            private void Add(EventInformation eventInfo)
            {
                if (eventInfo == null)
                {
                    throw new ArgumentNullException(nameof(eventInfo));
                }

                var dumpEntry = new EventLogDumpEntry() {TimeStamp = eventInfo.TimeStamp, Entry = eventInfo};
                Entries.Add(dumpEntry);
            }

            private void AddRange(IEnumerable<EventLog> childEventLogs)
            {
                if (childEventLogs == null)
                {
                    throw new ArgumentNullException(nameof(childEventLogs));
                }

                var eventLogs = childEventLogs as EventLog[] ?? childEventLogs.ToArray();
                if (!eventLogs.Any())
                {
                    return;
                }

                // Each non-null child goes back through Add(EventLog), which calls AddRange for
                // its own entries and children, so the whole subtree is flattened depth first.
                // Null children are skipped because Add throws on null.
                foreach (var eventLog in eventLogs)
                {
                    if (eventLog != null)
                    {
                        Add(eventLog);
                    }
                }
            }

            private void Add(EventLog eventLog)
            {
                if (eventLog == null)
                {
                    throw new ArgumentNullException(nameof(eventLog));
                }

                // A log with nothing to contribute returns early; the two checks below then cover
                // logs where only one of the collections has content.
                if (eventLog.EventInformations == null || !eventLog.EventInformations.Any())
                {
                    if (eventLog.ChildEventLogs == null || !eventLog.ChildEventLogs.Any())
                    {
                        return;
                    }
                }

                if (eventLog.EventInformations != null && eventLog.EventInformations.Any())
                {
                    AddRange(eventLog.EventInformations);
                }

                if (eventLog.ChildEventLogs != null && eventLog.ChildEventLogs.Any())
                {
                    AddRange(eventLog.ChildEventLogs);
                }
            }

            public string GetAsText()
            {
                if (Entries == null)
                {
                    return String.Empty;
                }

                // Sorting the whole set by timestamp interleaves entries from parent and child
                // logs in time order; entries with equal timestamps come out in the set's
                // enumeration order.
                List<EventLogDumpEntry> entryList = Entries.OrderBy(e => e.TimeStamp).ToList();

                StringBuilder messageBuilder = new StringBuilder();

                foreach (var entry in entryList)
                {
                    if (entry?.Entry == null)
                    {
                        continue;
                    }
                    // PadRight pads to NestedLevel total characters and never shortens the string,
                    // so a level of 0 or 1 still gives a single space.
                    string indent = " ".PadRight(entry.NestedLevel);

                    // A null result from a failed decode and an empty array from a missing blob
                    // both leave the data column empty; for an exception entry the column holds
                    // the exception's ToString() text.
                    var deserializeData = DeserializeDataBlob(entry.Entry.Data);
                    StringBuilder textData = new StringBuilder();

                    if (deserializeData != null)
                    {
                        foreach (var serializeData in deserializeData)
                        {
                            textData.AppendWithSeparator("|", serializeData);
                        }
                    }

                    // Each line reads: indent, colon, severity name, timestamp in the current
                    // culture's default format, the predefined id in brackets, the text, then the
                    // data values. A null Text leaves that field blank.
                    messageBuilder.AppendFormat("{0}: {1} {2} [{3}] {4} {5}", indent, Convert.ToString(entry.Entry.ESeverity), entry.Entry.TimeStamp, entry.Entry.PredefinedEventId, entry.Entry.Text, textData);
                    messageBuilder.AppendLine();
                }

                return messageBuilder.ToString();
            }
        }

        /// <summary>
        /// An absent or empty blob returns an empty array, while a blob that fails to deserialize
        /// is logged and returns null, so callers must handle both results.
        /// </summary>
        private static string[] DeserializeDataBlob(byte[] blob)
        {
            if (blob == null || blob.Length == 0)
            {
                return new string[]{};
            }

            try
            {
                MemoryStream memoryStream = new MemoryStream(blob);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(string[]));

                return (string[])xmlSerializer.Deserialize(memoryStream);

            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Failure while deserializing data blob for event log");
            }

            return null;
        }

        /// <summary>
        /// Throws on a null log; a log with no entries anywhere in its tree yields an empty string.
        /// </summary>
        public static string Dump(EventLog eventLog)
        {
            if (eventLog == null)
            {
                throw new ArgumentNullException(nameof(eventLog));
            }

            EventLogDumpList dumpList = new EventLogDumpList(eventLog);
            string returnValue = dumpList.GetAsText();
            return returnValue;
        }

        /// <summary>
        /// Static logger used on the serialize and deserialize failure paths, which log these
        /// failures instead of throwing them.
        /// </summary>
        private static readonly ILogger Logger = LogFactory.Instance.Create (Infrastructure.Logging.Model.Log.Core);
    }
}
