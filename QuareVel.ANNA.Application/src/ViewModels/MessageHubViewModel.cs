/*
 * Keeps the message hub's list of source entries, newest first, and the unread count on the
 * notification button badge. Initialize rebuilds the list from everything the messaging container
 * manager holds and marks every entry read. After that, each summary the manager reports while the
 * view model lives replaces any entry of the same source and is put first as unread. Selecting an
 * entry marks it read, and each change recounts the badge. Dispose must be called to unhook the
 * manager's event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using QuareVel.ANNA.Application.MessageHub.Model;
using QuareVel.ANNA.Application.Models;
using QuareVel.ANNA.UserInterface.Contracts.Application.Services;
using QuareVel.ANNA.UserInterface.Models;
using QuareVel.ANNA.UserInterface.ViewModels.Contracts;
using QuareVel.Messaging.Contracts.Model;
using QuareVel.Messaging.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Wpf.Common;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.ANNA.Application.ViewModels
{
    /// <summary>
    /// The message hub: one entry per message source (a device synchronization, a data exchange, a
    /// maintenance run ...), with its summary and messages as the registered converters make them.
    /// Summaries posted while the application runs arrive unread and are counted on the badge of
    /// the notification button.
    /// </summary>
    internal class MessageHubViewModel : ViewModelBase, IMessageHubViewModel, IProvideViewModelInitialization, IDisposable
    {
        private readonly IMessagingContainerManagerService _messagingContainerManagerService;
        private readonly IProvideUserNamesService _userNamesService;

        public MessageHubViewModel(IMessagingContainerManagerService messagingContainerManagerService, IProvideUserNamesService userNamesService)
        {
            _messagingContainerManagerService = messagingContainerManagerService ?? throw new ArgumentNullException(nameof(messagingContainerManagerService));
            _userNamesService = userNamesService ?? throw new ArgumentNullException(nameof(userNamesService));
            // The subscription lasts until Dispose. Until then the manager's event holds a
            // reference to this view model.
            _messagingContainerManagerService.MessageSourceSummarySet += OnMessageSourceSummarySet;
        }

        public INavigateToModuleProviderService NavigateToModuleProviderService { get; set; }

        /// <summary>
        /// This may be null, and UpdateBadge then does nothing.
        /// </summary>
        public IMessagingNotificationButtonProviderService MessagingNotificationButtonProviderService { get; set; }

        /// <summary>The sources, newest first.</summary>
        public ObservableCollection<MessageHubSourceItemModel> Sources { get; } = new();

        /// <summary>Selecting a source marks it read.</summary>
        public MessageHubSourceItemModel SelectedSource
        {
            get => GetProperty(() => SelectedSource);
            set
            {
                SetProperty(() => SelectedSource, value);
                // Clearing the selection leaves every entry's read state as it is. Any other
                // selection marks that entry read and recounts the badge.
                if (value != null)
                {
                    value.IsUnread = false;
                    UpdateBadge();
                }
            }
        }

        /// <summary>Loads the sources collected so far; they count as read.</summary>
        public void Initialize(object parameter)
        {
            // User names are read once and used for every entry built below.
            var userNames = _userNamesService.Get();
            Sources.Clear();
            // Entries without source information are left out. The rest are added newest first and
            // read, so right after this the badge shows nothing.
            foreach (var source in _messagingContainerManagerService.GetAllMessages<MessageHubSummaryEntity, MessageHubMessageEntity>()
                         .Where(s => s.SourceInformation != null)
                         .OrderByDescending(s => s.SourceInformation.Timestamp))
            {
                Sources.Add(Create(source.SourceInformation, source.Summary, source.MessageHubType, userNames, isUnread: false));
            }

            UpdateBadge();
        }

        /// <summary>
        /// Unhooks the handler added in the constructor, so no further summaries reach this view
        /// model.
        /// </summary>
        public void Dispose() => _messagingContainerManagerService.MessageSourceSummarySet -= OnMessageSourceSummarySet;

        /// <summary>A posted summary replaces an entry of the same source and comes first, unread.</summary>
        private void OnMessageSourceSummarySet(object sender, MessagingContainerManagerEventArgs e)
        {
            // The event carries only the source id, so the summary and messages are fetched from
            // the manager.
            var (sourceInformation, summary, messages) = _messagingContainerManagerService.GetSourceData<MessageHubSummaryEntity, MessageHubMessageEntity>(e.SourceId);
            if (sourceInformation == null)
            {
                return;
            }

            // The item is built on the thread that raised the event. Only the collection change
            // and the badge update run on the UI thread, because the bound collection must be
            // changed there.
            var item = Create(sourceInformation, summary, messages, _userNamesService.Get(), isUnread: true);
            WpfThreadHelper.BeginInvokeOnUiThread(() =>
            {
                // The matches are copied with ToList first, because removing from Sources while
                // enumerating it would throw. This leaves at most one entry per source.
                foreach (var existing in Sources.Where(s => s.SourceId == item.SourceId).ToList())
                {
                    Sources.Remove(existing);
                }

                // Inserting at index 0 keeps the list newest first.
                Sources.Insert(0, item);
                UpdateBadge();
            });
        }

        private void UpdateBadge()
        {
            // The badge is set only when the button is the badge type. Any other button, or a
            // missing provider service, is left untouched.
            if (MessagingNotificationButtonProviderService?.MessagingNotificationButton is BadgeBottomBarNavigationItemModel button)
            {
                // Example: three unread entries put 3 on the badge and show it; zero unread hides
                // it.
                var unread = Sources.Count(s => s.IsUnread);
                button.ShowBadge = unread > 0;
                button.BadgeContent = unread;
            }
        }

        /// <summary>The messages are converted here once, while the converters' scope is alive.</summary>
        private static MessageHubSourceItemModel Create(MessagingSourceInformation sourceInformation, MessageHubSummaryEntity summary,
            IEnumerable<MessageHubMessageEntity> messages, IDictionary<Guid, string> userNames, bool isUnread) =>
            new()
            {
                SourceId = sourceInformation.SourceId,
                User = sourceInformation.UserId is Guid userId && userNames != null && userNames.TryGetValue(userId, out var name) ? name : null,
                Timestamp = sourceInformation.Timestamp,
                Duration = sourceInformation.Duration ?? TimeSpan.Zero,
                Summary = summary,
                Messages = messages?.ToList() ?? new List<MessageHubMessageEntity>(),
                IsUnread = isUnread
            };
    }
}
