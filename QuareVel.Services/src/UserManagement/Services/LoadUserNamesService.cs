/*
 * Builds a map from user id to display name. It loads the user list through the list service,
 * which handles the data store session, and asks the extraction service for each user's name.
 */
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.UserManagement.Services
{
    /// <summary>
    /// Provides functionality for loading all user names.
    /// </summary>
    internal class LoadUserNamesService : IProvideUserNamesService
    {
        private readonly ILoadUserListService _userListService;
        private readonly IExtractUserInformationService _extractUserInformationService;

        public LoadUserNamesService(ILoadUserListService userListService,
                                    IExtractUserInformationService extractUserInformationService)
        {
            _userListService = userListService ?? throw new ArgumentNullException(nameof(userListService));
            _extractUserInformationService = extractUserInformationService ?? throw new ArgumentNullException(nameof(extractUserInformationService));
        }

        /// <inheritdoc />
        public IDictionary<Guid, string> Get()
        {
            // Passing false for loadActiveUsersOnly requests all users, so inactive accounts also
            // get a name entry.
            var users = _userListService.Load(false);
            // ToDictionary throws if two users share an id.
            return users.ToDictionary(x => x.Id, x => _extractUserInformationService.GetName(x));
        }

        /// <inheritdoc />
        public async Task<IDictionary<Guid, string>> GetAsync(CancellationToken cancellationToken)
        {
            var users = await _userListService.LoadAsync(false, cancellationToken);
            // Null entries are dropped before the key selector reads x.Id, so they neither throw
            // nor appear in the map.
            return users.Where(x => x != null) // this should never happen, however, we never want a crashing application
                        .ToDictionary(x => x.Id, x => _extractUserInformationService.GetName(x));
        }
    }
}
