/*
 * Builds a container from the reporting registrations and swaps in in-memory doubles for the
 * configuration, user and predefined-comment lookups. It then resolves the A4 test-comment
 * sub-report, hands it one free-text comment as a report parameter and exports the report to text.
 * Both the comment text and the author's surname must appear in the output, so the report has to
 * turn the comment's UserAccountId into a name through the user services. The doubles throw
 * NotSupportedException on whole-list loads, so only loading by id lets the report print.
 */
using System.IO;
using DevExpress.XtraReports.UI;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.Dto;
using QuareVel.Dto.PredefinedCommentManagement;
using QuareVel.PredefinedCommentManagement.Contracts.Services;
using QuareVel.IoC.AutoFac.Services;
using QuareVel.TestViewer.Services;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress;
using QuareVel.UserInterface.SubReports.WithDevExpress;
using QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;
using QuareVel.UserManagement.Contracts.Services;
using QuareVel.UserManagement.Model;
using QuareVel.UserManagement.Model.Authentication;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;

namespace QuareVel.Reports.Tests;

public class SubReportTests
{
    /// <summary>
    /// Static so that the comment's UserAccountId and the single user LoadByIds can return are the
    /// same object; the Id is new on each test run but fixed within one.
    /// </summary>
    private static readonly User Examiner = new() { Id = Guid.NewGuid(), Surname = "Examiner" };

    [Fact]
    public void TestCommentSubReportPrintsTheCommentsOfAPatientsTest()
    {
        var typeManagementService = new AutofacTypeManagementService(Guid.NewGuid());
        DependencyRegistrationIxsaRiaServices.Register(typeManagementService);
        QuareVel.UserInterface.DependencyRegistrationPathUserInterfaceKernel.RegisterReportDependencies(typeManagementService);
        DependencyRegistrationReportsDevExpress.RegisterReportsDependencies(typeManagementService);
        DependencyRegistrationSubReports.RegisterSubReports(typeManagementService);
        // These instances are registered after the registration modules above, and before
        // RegistrationComplete, which hands back the resolver.
        typeManagementService.TryRegisterExistingSingletonInstance<ILoadConfigurationService<ReportConfiguration>>(new Configuration());
        // Three separate Users instances back the three user interfaces; they hold no state of
        // their own, so sharing one instance would behave the same.
        typeManagementService.TryRegisterExistingSingletonInstance<IUserManagementSystemInformationService>(new Users());
        typeManagementService.TryRegisterExistingSingletonInstance<ILoadUserListService>(new Users());
        typeManagementService.TryRegisterExistingSingletonInstance<IExtractUserInformationService>(new Users());
        typeManagementService.TryRegisterExistingSingletonInstance<ILoadPredefinedCommentListService>(new PredefinedComments());
        var typeResolver = typeManagementService.RegistrationComplete();

        var parameters = typeResolver.Resolve<ICreateReportParameterService>();
        var report = typeResolver.Resolve<TestCommentSubReportA4>();
        // The parameter is found by its signature, so the name passed to Create must be the one
        // the comment sub-report reads.
        report.ReportParameterSet = new ReportParameterSet
        {
            parameters.Create<IEnumerable<FreeTextComment>>(Signatures.ReportParameterTestFreeTextComments,
                new[] { new FreeTextComment { Text = "left ear retested", UserAccountId = Examiner.Id } }),
        };

        // The text export is written into memory and decoded as UTF-8 below, so the assertions
        // search plain text and not the report's layout.
        var text = new MemoryStream();
        report.ExportToText(text);

        Assert.Contains("left ear retested", System.Text.Encoding.UTF8.GetString(text.ToArray()));
        // "Examiner" can only come from GetName, which returns the user's Surname.
        Assert.Contains("Examiner", System.Text.Encoding.UTF8.GetString(text.ToArray()));
    }

    private sealed class Configuration : ILoadConfigurationService<ReportConfiguration>
    {
        public ReportConfiguration Load() => new();
    }

    private sealed class Users : IUserManagementSystemInformationService, ILoadUserListService, IExtractUserInformationService
    {
        /// <summary>
        /// Null, because the report is not expected to need the logged-in user here.
        /// </summary>
        public AuthenticationUserInformation AuthenticationUserInformation => null;
        public string GetName(User user) => user.Surname;
        public IEnumerable<User> Load(bool loadActiveUsersOnly) => throw new NotSupportedException();
        public Task<IEnumerable<User>> LoadAsync(bool loadActiveUsersOnly, CancellationToken cancellationToken) => throw new NotSupportedException();
        /// <summary>
        /// Filters a one-element array by the requested ids, with success set to true in every
        /// case: ids {Examiner.Id} give [Examiner], and unknown or empty ids give an empty list.
        /// </summary>
        public DtoBusinessResultEntities<User> LoadByIds(IEnumerable<Guid> userIds) => new(true, new[] { Examiner }.Where(u => userIds.Contains(u.Id)).ToList());
        public Task<DtoBusinessResultEntities<User>> LoadByIdsAsync(IEnumerable<Guid> userIds, CancellationToken cancellationToken) => Task.FromResult(LoadByIds(userIds));
    }

    private sealed class PredefinedComments : ILoadPredefinedCommentListService
    {
        public IEnumerable<DtoPredefinedCommentTranslations> Load(bool loadActiveCommentsOnly) => throw new NotSupportedException();
        public Task<IEnumerable<DtoPredefinedCommentTranslations>> LoadAsync(bool loadActiveCommentsOnly, CancellationToken cancellationToken) => throw new NotSupportedException();
        /// <summary>
        /// Always an empty successful result, because the free-text comment refers to no predefined
        /// comment.
        /// </summary>
        public DtoBusinessResultEntities<DtoPredefinedCommentTranslations> LoadByIds(IEnumerable<Guid> predefinedCommentIds) => new(true, new List<DtoPredefinedCommentTranslations>());
        public Task<DtoBusinessResultEntities<DtoPredefinedCommentTranslations>> LoadByIdsAsync(IEnumerable<Guid> predefinedCommentIds, CancellationToken cancellationToken) => Task.FromResult(LoadByIds(predefinedCommentIds));
    }
}
