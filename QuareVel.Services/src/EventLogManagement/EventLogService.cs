/*
 * Keeps a root event log and a cursor to the log currently being written, and forwards every Add
 * call to EventLogHelper on that cursor. BeginSubEventLog creates a child of the current log,
 * pushes the parent onto a stack and moves the cursor into the child; each Dispose call undoes one
 * level. Because BeginSubEventLog returns the service itself, wrapping its result in a using block
 * returns to the parent at the end of the block. A Dispose with no open sub-log clears the cursor
 * and marks the service disposed, after which further Add calls throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuareVel.EventLogManagement.Contracts.Services;
using QuareVel.EventLogManagement.Model;

namespace QuareVel.EventLogManagement
{
    public class EventLogService : IProvideEventLogService, IDisposable
    {
        private EventLog _currentEventLog;
        private readonly EventLog _rootEventLog;
        /// <summary>
        /// Parents of the current log, with the innermost on top; its size equals the number of
        /// open sub-logs.
        /// </summary>
        private readonly Stack<EventLog> _nestedEventLogs;
        private bool _isDisposed;

        public EventLog EventLog
        {
            get { return _currentEventLog; }
            private set { _currentEventLog = value; }
        }

        public EventLog RootEventLog
        {
            get { return _rootEventLog ?? _currentEventLog; }
        }

        public EventLogService()
        {
            _currentEventLog = EventLogHelper.Create();
            _rootEventLog = _currentEventLog;

            _nestedEventLogs = new Stack<EventLog>();
        }

        public void Add(PredefinedEventLogMessageType predefinedEventLogMessageType, EventSeverity severity, string[] data = null, Exception x = null)
        {
            EventLogHelper.Add(_currentEventLog, severity, predefinedEventLogMessageType, data, x);
        }

        public void AddInformation(PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null)
        {
            EventLogHelper.Add(_currentEventLog, EventSeverity.Information, predefinedEventLogMessageType, data, x);
        }

        public void AddWarning(PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null)
        {
            EventLogHelper.Add(_currentEventLog, EventSeverity.Warning, predefinedEventLogMessageType, data, x);
        }

        public void AddError(PredefinedEventLogMessageType predefinedEventLogMessageType, string[] data = null, Exception x = null)
        {
            EventLogHelper.Add(_currentEventLog, EventSeverity.Error, predefinedEventLogMessageType, data, x);
        }

        public void SetSummary(PredefinedEventLogMessageType predefinedEventLogMessageType)
        {
			// Applies to the current log, so inside a sub-log it sets that sub-log's summary, not
			// the root's.
			_currentEventLog.PredefinedSummaryId = (int)predefinedEventLogMessageType;
        }

        public IProvideEventLogService BeginSubEventLog(string name = null)
        {
            try
            {
                var newEventLog = EventLogHelper.Create();
                newEventLog.Name = name;
                // The child is attached before the cursor moves; if creation or AddChild throws,
                // the stack and cursor stay as they were.
                _currentEventLog.AddChild(newEventLog);
                _nestedEventLogs.Push(_currentEventLog);
                _currentEventLog = newEventLog;
            }
            catch (Exception)
            {
                throw;
            }
            return this;
        }

        public int CountSeverityTypes(EventSeverity severity)
        {
            // Counts from the current log downward, so inside a sub-log the entries of the root
            // and of sibling logs are not included.
            return EventLogHelper.CountSeverityTypes(this.EventLog, severity);
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        protected void Dispose(bool disposing)
        {
            // Once the root level has been closed, later calls do nothing.
            if (_isDisposed)
            {
                return;
            }

            if( disposing )
            {
                if (_nestedEventLogs.Any())
                {
                    _currentEventLog = _nestedEventLogs.Pop();
                    return;
                }

                if (_currentEventLog != _rootEventLog)
                {
                    _currentEventLog = _rootEventLog;
                    return;
                }

                // From here on, Add methods throw ArgumentNullException from EventLogHelper.Add
                // and SetSummary throws NullReferenceException; RootEventLog still returns the
                // root.
                _currentEventLog = null;

                _isDisposed = true;

                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
