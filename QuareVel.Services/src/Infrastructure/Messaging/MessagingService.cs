/*
 * Stores categorized text messages in a thread-safe first-in-first-out queue, stamping each with
 * the time it was added. Add enqueues a message. The typed enumerator yields every message as a
 * category paired with its text and creation time, while the indexer yields only the messages
 * whose category equals the one given. ContainerId is a fresh Guid for each instance, and the
 * container manager uses it as the key for this container.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.Infrastructure.Messaging
{
    internal class MessagingService<T> : IMessagingService<T>
    {
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// The queue is created on first use, so a container that never receives or reads messages
        /// never allocates one.
        /// </summary>
        private readonly Lazy<ConcurrentQueue<Message>> _lazyMessageQueue;

        public Guid ContainerId { get; }

        public MessagingService(IProvideDateTimeInformation dateTimeInformationService)
        {
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _lazyMessageQueue = new Lazy<ConcurrentQueue<Message>>(() => new ConcurrentQueue<Message>());
            ContainerId = Guid.NewGuid();
        }

        public IEnumerator<KeyValuePair<T, (string, DateTime)>> GetEnumerator()
        {
            // Taking a snapshot into a List keeps the enumeration order matching
            // insertion order.
            var collection = new List<KeyValuePair<T, (string, DateTime)>>();

            // Enumerating a ConcurrentQueue walks a moment-in-time snapshot, so messages added
            // during the copy may be left out, but concurrent adds never cause an exception.
            foreach (var message in _lazyMessageQueue.Value)
            {
                if (message != null)
                {
                    collection.Add(new KeyValuePair<T, (string, DateTime)>(message.Category, (message.MessageText, message.Created)));
                }
            }

            return collection.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _lazyMessageQueue.Value.GetEnumerator();
        }

        public void Add(T category, string message)
        {
            _lazyMessageQueue.Value.Enqueue(new Message
                                                {
                                                    Category = category,
                                                    MessageText = message,
                                                    Created = _dateTimeInformationService.Now
                                                });
        }

        public IEnumerable<(string, DateTime)> this[T category]
        {
            get
            {
                foreach (var message in _lazyMessageQueue.Value)
                {
                    // A null category matches nothing, and the comparison uses the category's own
                    // Equals. Asking for category A yields A's messages in the order they were
                    // added, re-evaluated on each enumeration.
                    if (category != null && message != null && category.Equals(message.Category))
                    {
                        yield return (message.MessageText, message.Created);
                    }
                }
            }
        }

        private class Message
        {
            public T Category { get; set; }
            public string MessageText { get; set; }
            public DateTime Created { get; set; }
        }
    }
}
