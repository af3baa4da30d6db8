/*
 * Holds one message hub source entry for data binding: its id, user, timestamp, duration, summary
 * and messages. Only IsUnread notifies bindings of changes.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.ANNA.Application.Models
{
    public class MessageHubSourceItemModel : DevExpress.Mvvm.BindableBase
    {
        public Boolean IsUnread
        {
            get => this.GetProperty(() => this.IsUnread);
            // SetProperty stores the value in BindableBase's storage keyed by this property and
            // raises PropertyChanged only when the value actually changes.
            set => this.SetProperty(() => this.IsUnread, value);
        }
        public Guid SourceId { get; set; }
        public String User { get; set; }
        public DateTime Timestamp { get; set; }
        public TimeSpan Duration { get; set; }
        public QuareVel.ANNA.Application.MessageHub.Model.MessageHubSummaryEntity Summary { get; set; }

        public IEnumerable<QuareVel.ANNA.Application.MessageHub.Model.MessageHubMessageEntity> Messages { get; set; }
    }
}
