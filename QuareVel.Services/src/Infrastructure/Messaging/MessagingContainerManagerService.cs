/*
 * Keeps an in-memory registry of message sources, each keyed by a caller-chosen Guid. A source
 * holds the user and start time captured when its first container is created, an optional summary
 * with its runtime type, and one messaging container for each CreateMessageContainer call.
 * Producers create containers, add messages to them, then call SetSummary, which stamps a duration
 * and raises MessageSourceSummarySet. Readers call GetSourceData or GetAllMessages with the target
 * hub types; these close generic converter contracts over the stored runtime types, resolve them
 * and invoke them through reflection. Entries leave the registry only through
 * DeleteMessageContainer or ClearAllMessages.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using QuareVel.Calendar.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.Messaging.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;

namespace QuareVel.Infrastructure.Messaging
{
    internal class MessagingContainerManagerService : IMessagingContainerManagerService
    {
        private readonly ITypeResolverService _typeResolverService;
        private readonly IUserManagementSystemInformationService _userInformationService;
        private readonly IProvideDateTimeInformation _dateTimeInformationService;
        /// <summary>
        /// This outer map goes from source id to SourceInfo, and each SourceInfo holds its own map
        /// from container id to ContainerInfo. Concurrent dictionaries let callers on different
        /// threads add sources and containers without explicit locks.
        /// </summary>
        private readonly ConcurrentDictionary<Guid,SourceInfo> _sourceDictionary;

        public MessagingContainerManagerService(ITypeResolverService typeResolverService, IUserManagementSystemInformationService userInformationService, IProvideDateTimeInformation dateTimeInformationService)
        {
            _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
            _userInformationService = userInformationService ?? throw new ArgumentNullException(nameof(userInformationService));
            _dateTimeInformationService = dateTimeInformationService ?? throw new ArgumentNullException(nameof(dateTimeInformationService));
            _sourceDictionary = new ConcurrentDictionary<Guid,SourceInfo>();    
        }

        public event EventHandler<MessagingContainerManagerEventArgs> MessageSourceSummarySet;

        public IMessagingService<TCategory> CreateMessageContainer<TCategory>(Guid sourceId)
        {
            // Checking resolvability first makes a missing registration fail with a message that
            // names the category type.
            if (!_typeResolverService.IsResolvable<IMessagingService<TCategory>>())
            {
                throw new ApplicationException($"There is no {nameof(IMessagingService<TCategory>)} for type {typeof(TCategory)} registered with the DI/IoC framework.");
            }

            // The first call for a sourceId creates its SourceInfo and fixes UserId, which is null
            // when no user is authenticated, along with Timestamp. Later calls for the same id
            // reuse that SourceInfo and leave both values unchanged.
            if (!_sourceDictionary.TryGetValue(sourceId, out var sourceInfo))
            {
                sourceInfo = new SourceInfo
                {
                    UserId = _userInformationService.AuthenticationUserInformation?.UserId,
                    Timestamp = _dateTimeInformationService.Now,
                    ContainerDictionary = new ConcurrentDictionary<Guid, ContainerInfo>()
                };

                _sourceDictionary.TryAdd(sourceId, sourceInfo);
            }

            // Under the per-dependency registration, each call resolves a new service with its own
            // ContainerId. Two calls with the same category under one source therefore yield two
            // separate containers.
            var messagingService = _typeResolverService.Resolve<IMessagingService<TCategory>>();
            // The category type is stored beside the untyped service because reading it back later
            // needs the type to build the IConvertMessageCategoryService<,> contract.
            var containerInfo = new ContainerInfo
            {
                MessagingService = messagingService,
                MessagingServiceCategoryType = typeof(TCategory)
            };
            sourceInfo?.ContainerDictionary?.TryAdd(messagingService.ContainerId,containerInfo);

            return messagingService;
        }

        public void DeleteMessageContainer(Guid sourceId)
        {
            // Removes the source together with all its containers, and an unknown id is silently
            // ignored.
            _ = _sourceDictionary.TryRemove(sourceId, out _);
        }

        public void ClearAllMessages()
        {
            _sourceDictionary.Clear();
        }

        public void SetSummary<TSummary>(Guid sourceId, TSummary summary, object data, bool reloadDataRecommended)
        {
            // Unlike GetSourceData, an unknown source is an error here, so CreateMessageContainer
            // must already have been called for this sourceId.
            if (!_sourceDictionary.ContainsKey(sourceId))
            {
                throw new ApplicationException($"Source with specified Id \"{sourceId}\" does not exist.");
            }

            var sourceInfo = _sourceDictionary[sourceId];
            if (sourceInfo != null)
            {
                // A second call overwrites the previous summary, data and summary type.
                sourceInfo.Summary = summary;
                sourceInfo.Data = data;
                sourceInfo.SummaryType = typeof(TSummary);

                // Duration is measured from the source's first container creation, for example a
                // Timestamp of 10:00:00 and Now of 10:00:05 give 5 seconds; a repeated SetSummary
                // recomputes it from the same start.
                sourceInfo.Duration = _dateTimeInformationService.Now - sourceInfo.Timestamp;
                var messageSourceSummaryInfo = new MessageSourceSummaryInfo
                                                   {
                                                       Summary = sourceInfo.Summary,
                                                       SummaryType = sourceInfo.SummaryType,
                                                       UserId = sourceInfo.UserId,
                                                       Timestamp = sourceInfo.Timestamp,
                                                       Duration = sourceInfo.Duration,
                                                       Data = sourceInfo.Data,
                                                       ReloadDataRecommended = reloadDataRecommended
                                                   };

                // The event args carry a fresh info object copied from the source's fields and are
                // raised on the caller's thread.
                MessageSourceSummarySet?.Invoke(this, new MessagingContainerManagerEventArgs(sourceId, messageSourceSummaryInfo));
            }
        }

        public (MessagingSourceInformation, TMessageHubSummaryType, IEnumerable<TMessageHubType>) GetSourceData<TMessageHubSummaryType,TMessageHubType>(Guid sourceId)
        {
            if (!_sourceDictionary.ContainsKey(sourceId))
            {
                // An unknown source yields an all-empty tuple rather than an exception.
                return (null, default, null);
            }

            _sourceDictionary.TryGetValue(sourceId, out var sourceInfo);

            if (sourceInfo == null)
            {
                return (null, default, null);
            }

            var messageHubSummary = default(TMessageHubSummaryType);
            // SelectMany is deferred, so the category converters are resolved and run only when
            // the caller enumerates this list. A missing converter therefore throws at that point,
            // not inside this method.
            IEnumerable<TMessageHubType> messageHubContainerList = sourceInfo.ContainerDictionary == null ? new List<TMessageHubType>() : sourceInfo.ContainerDictionary.SelectMany(kvp => GetMessageHubContainerList<TMessageHubSummaryType, TMessageHubType>(kvp.Value));

            var sourceType = sourceInfo.SummaryType;
            // If SetSummary was never called, SummaryType is null and the summary stays
            // default(TMessageHubSummaryType).
            if (sourceType != null)
            {
                // Closes the converter contract over the summary's runtime type, so a string
                // summary read as hub type X needs IConvertSourceSummaryService<string, X> to be
                // registered.
                var convertServiceType = typeof(IConvertSourceSummaryService<,>).MakeGenericType(sourceType, typeof(TMessageHubSummaryType));
                if (!_typeResolverService.IsResolvable(convertServiceType))
                {
                    throw new ApplicationException($"There is no {nameof(IConvertSourceSummaryService<object,TMessageHubSummaryType>)} for container type {sourceType} and message hub summary type {typeof(TMessageHubSummaryType)} registered with the DI/IoC framework.");
                }

                var convertService = _typeResolverService.Resolve(convertServiceType);

                var sourceSummary = sourceInfo.Summary;
                var sourceData = sourceInfo.Data;
                var convertMethod = convertServiceType.GetMethod(nameof(IConvertSourceSummaryService<object,object>.Convert));
                // Convert is found by name and invoked with the summary and the data in that
                // order, and its result is cast to the hub summary type.
                messageHubSummary = (TMessageHubSummaryType) convertMethod?.Invoke(convertService, new[] {sourceSummary, sourceData} );
            }

            var sourceInformation = new MessagingSourceInformation
                                            {
                                                SourceId = sourceId,
                                                UserId = sourceInfo.UserId,
                                                Timestamp = sourceInfo.Timestamp,
                                                Duration = sourceInfo.Duration
                                            };

            return (sourceInformation, messageHubSummary, messageHubContainerList);
        }

        public IEnumerable<(MessagingSourceInformation, TMessageHubSummaryType, IEnumerable<TMessageHubType>)> GetAllMessages<TMessageHubSummaryType,TMessageHubType>()
        {
            // Keys is taken when the method is called, but each source is converted only as the
            // sequence is enumerated. A source removed in between comes back as an all-empty
            // tuple.
            return _sourceDictionary.Keys.Select(GetSourceData<TMessageHubSummaryType, TMessageHubType>);
        }

        private IEnumerable<TMessageHubType> GetMessageHubContainerList<TMessageHubSummaryType, TMessageHubType>(ContainerInfo containerInfo)
        {
            var messagingServiceCategoryType = containerInfo?.MessagingServiceCategoryType;
            // The converter contract is IConvertMessageCategoryService<category type,
            // TMessageHubType>, built from the category type recorded when the container was
            // created.
            var convertServiceType = typeof(IConvertMessageCategoryService<,>).MakeGenericType(messagingServiceCategoryType, typeof(TMessageHubType));
            if (!_typeResolverService.IsResolvable(convertServiceType))
            {
                throw new ApplicationException($"There is no {nameof(IConvertMessageCategoryService<object,TMessageHubType>)} for container type {messagingServiceCategoryType} and message hub type {typeof(TMessageHubType)} registered with the DI/IoC framework.");
            }

            var containerInstance = _typeResolverService.Resolve(convertServiceType);
            var messageContainer = containerInfo?.MessagingService;

            var convertMethod = convertServiceType.GetMethod(nameof(IConvertMessageCategoryService<IMessagingService<object>,object>.Get));

            // Get is invoked with the untyped messaging service, and its result is cast to
            // IEnumerable<TMessageHubType>.
            return (IEnumerable<TMessageHubType>) convertMethod?.Invoke(containerInstance, new[] {messageContainer} );
        }

        /// <summary>
        /// Holds mutable per-source state, set once by CreateMessageContainer and afterwards
        /// changed only by SetSummary.
        /// </summary>
        private class SourceInfo
        {
            public object Summary { get; set; }
            public Type SummaryType { get; set; }
            public Guid? UserId { get; set; }
            public DateTime Timestamp { get; set; }
            public TimeSpan? Duration { get; set; }
            public object Data { get; set; }
            public ConcurrentDictionary<Guid,ContainerInfo> ContainerDictionary { get; set; }
        }

        private class ContainerInfo
        {
            public object MessagingService { get; set; }
            public Type MessagingServiceCategoryType { get; set; }
        }
    }
}
