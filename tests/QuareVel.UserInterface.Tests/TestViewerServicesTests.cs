/*
 * Resolves test viewer services from a container filled by
 * DependencyRegistrationIxsaRiaServices.Register plus in-memory fakes for users, predefined
 * comments and system configuration. It checks the mode of a new viewer context. It checks the
 * order, text and author of collected comments, with and without a culture and with an
 * unsuccessful user lookup. It checks viewer settings saved and then loaded back through the
 * configuration services. Every test builds its own container, but saved settings live in static
 * storage shared by the whole run.
 */
using QuareVel.CommentManagement.Model;
using QuareVel.Dto;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.IoC.Contracts.Services;
using QuareVel.PatientManagement.Model;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Contracts.Services;
using QuareVel.TestViewer.Contracts.Model;
using QuareVel.TestViewer.Contracts.Services.CommentManagement;
using QuareVel.TestViewer.Contracts.Services.TestViewers;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.TestViewer.Services;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.Configuration.Contracts.Services;

namespace QuareVel.UserInterface.Tests;

public class TestViewerServicesTests
{
    /// <summary>
    /// The only user the fake user list knows, so an author id gets a name only when it equals this
    /// Id.
    /// </summary>
    private static readonly User Examiner = new() { Id = Guid.NewGuid(), Surname = "Examiner" };
    /// <summary>
    /// Returned by the fake comment list for any ids asked for.
    /// </summary>
    private static readonly PredefinedComment Predefined = new() { Id = Guid.NewGuid() };

    /// <summary>
    /// usersLoad becomes the first value of every result the fake user lookups return.
    /// </summary>
    private static T Resolve<T>(bool usersLoad = true) => Container.Resolve<T>(DependencyRegistrationIxsaRiaServices.Register, r =>
    {
        // Two separate Users instances serve the two user services, both built with the same flag.
        r.TryRegisterExistingSingletonInstance<ILoadUserListService>(new Users(usersLoad));
        r.TryRegisterExistingSingletonInstance<IExtractUserInformationService>(new Users(usersLoad));
        r.TryRegisterExistingSingletonInstance<ILoadPredefinedCommentListService>(new PredefinedComments());
        // Load and save both map to SettingsStore<T>, whose values sit in a static dictionary per
        // T, so a save shows up in a later load.
        r.TryRegisterGenericTypeAsSingleton(typeof(ILoadSystemConfigurationService<>), typeof(SettingsStore<>));
        r.TryRegisterGenericTypeAsSingleton(typeof(ISaveSystemConfigurationService<>), typeof(SettingsStore<>));
    });

    [Fact]
    public void NewTestViewerContextsAreForScreenUse()
    {
        var context = Resolve<ICreateTestViewerContextService>().Create();

        Assert.Equal(TestViewerMode.Execution, context.TestViewerMode);
        Assert.NotEqual(TestViewerMode.Report, context.TestViewerMode);
    }

    [Fact]
    public void CommentsListFreeTextThenPredefinedThenStatusWithTranslationsAndAuthors()
    {
        // Comments go in as predefined, free text, status, which is not the expected output order.
        // The free-text author id matches no fake user.
        var comments = Resolve<ICollectCommentsService>().Collect("de",
            new[] { new PredefinedCommentAssociation { PredefinedCommentId = Predefined.Id, UserAccountId = Examiner.Id } },
            new[] { new FreeTextComment { Text = "free", UserAccountId = Guid.NewGuid() } },
            new[] { new PatientStatusInformation { Comment = "status", UserAccountId = Examiner.Id } }).ToList();

        Assert.Equal(new[] { UiCommentDataType.FreeText, UiCommentDataType.Predefined, UiCommentDataType.PatientStatus }, comments.Select(c => c.Type).ToArray());
        // Because the culture is "de", the predefined comment appears as its German translation.
        Assert.Equal(new[] { "free", "Bemerkung", "status" }, comments.Select(c => c.Comment));
        // The free-text author is unknown to the fake, so its name stays null; the other two get
        // Examiner's surname through GetName.
        Assert.Equal(new[] { null, "Examiner", "Examiner" }, comments.Select(c => c.UserName));
    }

    [Fact]
    public async Task WithoutCultureEnglishIsUsedAndFailedUserLoadsLeaveNamesOut()
    {
        // The fake still returns Examiner but with false as the first result value; the culture
        // and the free-text and status lists are null.
        var comments = (await Resolve<ICollectCommentsService>(usersLoad: false).CollectAsync(null,
            new[] { new PredefinedCommentAssociation { PredefinedCommentId = Predefined.Id, UserAccountId = Examiner.Id } }, null, null)).ToList();

        // Only the predefined comment is collected, in its "en" text, since no culture is given.
        Assert.Equal("remark", Assert.Single(comments).Comment);
        Assert.Null(comments[0].UserName);
    }

    [Fact]
    public void SavedViewerSettingsAreLoadedBack()
    {
        var typeResolver = Resolve<ITypeResolverService>();
        // Each value set here is then read back below through the load service for the same type.
        typeResolver.Resolve<ISaveConfigurationService<AlgoAbrWpfTestViewerConfiguration>>().Save(new AlgoAbrWpfTestViewerConfiguration { ShowAbrHistogramOnReport = true });
        typeResolver.Resolve<ISaveConfigurationService<AbrScreeningWpfTestViewerSettings>>().Save(new AbrScreeningWpfTestViewerSettings { ShowNormArea = false });

        Assert.True(typeResolver.Resolve<ILoadConfigurationService<AlgoAbrWpfTestViewerConfiguration>>().Load().ShowAbrHistogramOnReport);
        Assert.False(typeResolver.Resolve<ILoadConfigurationService<AbrScreeningWpfTestViewerSettings>>().Load().ShowNormArea);
    }

    /// <summary>
    /// One fake serves both user services. The list loads throw, so only id lookups work, and they
    /// answer with Examiner when that id is among those requested.
    /// </summary>
    private sealed class Users(bool loads) : ILoadUserListService, IExtractUserInformationService
    {
        public string GetName(User user) => user.Surname;
        public IEnumerable<User> Load(bool loadActiveUsersOnly) => throw new NotSupportedException();
        public Task<IEnumerable<User>> LoadAsync(bool loadActiveUsersOnly, CancellationToken cancellationToken) => throw new NotSupportedException();
        /// <summary>
        /// For ids { Examiner.Id, some other id } the list holds only Examiner, and loads is the
        /// first value.
        /// </summary>
        public DtoBusinessResultEntities<User> LoadByIds(IEnumerable<Guid> userIds) => new(loads, new[] { Examiner }.Where(u => userIds.Contains(u.Id)).ToList());
        public Task<DtoBusinessResultEntities<User>> LoadByIdsAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken) => Task.FromResult(LoadByIds(userIds));
    }

    private sealed class PredefinedComments : ILoadPredefinedCommentListService
    {
        public IEnumerable<DtoPredefinedCommentTranslations> Load(bool loadActiveCommentsOnly) => throw new NotSupportedException();
        public Task<IEnumerable<DtoPredefinedCommentTranslations>> LoadAsync(bool loadActiveCommentsOnly, CancellationToken cancellationToken) => throw new NotSupportedException();
        /// <summary>
        /// Ignores the ids: every lookup succeeds and returns Predefined with "remark" for "en" and
        /// "Bemerkung" for "de".
        /// </summary>
        public DtoBusinessResultEntities<DtoPredefinedCommentTranslations> LoadByIds(IEnumerable<Guid> predefinedCommentIds) =>
            new(true, new[] { new DtoPredefinedCommentTranslations { PredefinedComment = Predefined, Translations = new Dictionary<string, string> { ["en"] = "remark", ["de"] = "Bemerkung" } } });
        public Task<DtoBusinessResultEntities<DtoPredefinedCommentTranslations>> LoadByIdsAsync(IEnumerable<Guid> predefinedCommentIds, CancellationToken cancellationToken) => Task.FromResult(LoadByIds(predefinedCommentIds));
    }

    private sealed class SettingsStore<T> : ILoadSystemConfigurationService<T>, ISaveSystemConfigurationService<T> where T : class, new()
    {
        /// <summary>
        /// Static, so all instances for one T share their values for the whole test run; entries
        /// are keyed by component id and key.
        /// </summary>
        private static readonly Dictionary<(Guid, string), T> _values = new();
        /// <summary>
        /// A key never saved gives a new T rather than null.
        /// </summary>
        public T Load(Guid componentId, string key) => _values.TryGetValue((componentId, key), out var value) ? value : new T();
        public Task<T> LoadAsync(Guid componentId, string key, CancellationToken cancellationToken) => Task.FromResult(Load(componentId, key));
        /// <summary>
        /// Replaces any value under the same key and reports true with no id.
        /// </summary>
        public (bool, Guid?) AddOrUpdateSystemConfiguration(Guid componentId, string key, T value) { _values[(componentId, key)] = value; return (true, null); }
        public Task<(bool, Guid?)> AddOrUpdateSystemConfigurationAsync(Guid componentId, string key, T value, CancellationToken cancellationToken) => Task.FromResult(AddOrUpdateSystemConfiguration(componentId, key, value));
    }
}
