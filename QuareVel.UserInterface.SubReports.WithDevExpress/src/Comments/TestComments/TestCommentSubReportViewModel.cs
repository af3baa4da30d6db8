/*
 * Builds the list of test comments a report shows from a report parameter set that carries
 * free-text and predefined comments. Initialize checks that at least one of the two lists holds a
 * comment. LoadData then reads both lists, and GetData passes them with the signed-in user's
 * language code to the comment collection service. The collected comments are sorted and wrapped
 * as ViewUiCommentData, and only a configured number of photo comments is kept, placed ahead of
 * the text comments. The result is published through Comments, which raises a change notification.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using QuareVel.CommentManagement.Model;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.TestViewer.Contracts.Services.CommentManagement;
using QuareVel.TestViewer.Dto.CommentManagement;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;
using QuareVel.UserManagement.Contracts.Services;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.TestComments;

/// <summary>
/// Comments starts as null, and Initialize leaves it untouched when the parameter carries no
/// comments.
/// </summary>
public class TestCommentSubReportViewModel : ObservableEntity, IViewModel
{
    private readonly ICollectCommentsService _commentCollectionService;
    private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;
    private readonly string _loggedUserLanguageCode;
    private ObservableCollection<ViewUiCommentData> _comments;

    public TestCommentSubReportViewModel(
        ICollectCommentsService commentCollectionService,
        ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService,
        IUserManagementSystemInformationService userManagementSystemInformationService)
    {
        if (userManagementSystemInformationService is null)
            throw new ArgumentNullException(nameof(userManagementSystemInformationService));

        _commentCollectionService = commentCollectionService ?? throw new ArgumentNullException(nameof(commentCollectionService));
        _loadReportConfigurationService = loadReportConfigurationService ?? throw new ArgumentNullException(nameof(loadReportConfigurationService));

        // The language code is null when no authentication information is present, and it is
        // handed on as null to the collection service.
        _loggedUserLanguageCode = userManagementSystemInformationService.AuthenticationUserInformation?.UserLanguage;
    }

    public ObservableCollection<ViewUiCommentData> Comments
    {
        get => _comments;
        set
        {
            // Assigning the same collection again raises no PropertyChanged, so views bound to
            // Comments see no change event.
            if (Equals(value, _comments))
            {
                return;
            }

            _comments = value;
            OnPropertyChanged(nameof(Comments));
        }
    }

    /// <summary>
    /// Anything other than a ReportParameterSet with a non-empty comment list is ignored, and
    /// Comments keeps its previous value.
    /// </summary>
    public void Initialize(object parameter)
    {
        if (IsLoadDataAvailable(parameter))
        {
            LoadData(parameter);
        }
    }

    private bool IsLoadDataAvailable(object obj)
    {
        // This is true when either comment list is present, non-null and non-empty; the free-text
        // check runs first, and if it succeeds the predefined check is skipped.
        return obj is ReportParameterSet reportParameterSet
               && ((reportParameterSet.TryGetComplexValue(Signatures.ReportParameterTestFreeTextComments,
                       out IEnumerable<FreeTextComment> freeTextcomments)
                    && freeTextcomments is not null
                    && freeTextcomments.Any())
                   ||
                   (reportParameterSet.TryGetComplexValue(Signatures.ReportParameterTestPredefinedComments,
                       out IEnumerable<PredefinedCommentAssociation> predefinedComments) && predefinedComments is not null &&
                    predefinedComments.Any()));
    }

    private void LoadData(object obj)
    {
        var reportParameter = obj as ReportParameterSet;

        // These start as null so that, when the cast yields null and the ?. calls are skipped,
        // null lists reach the collection service.
        IEnumerable<FreeTextComment> freeTextComments = null;
        IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations = null;

        _ = reportParameter?.TryGetComplexValue(Signatures.ReportParameterTestFreeTextComments,
            out freeTextComments);
        _ = reportParameter?.TryGetComplexValue(Signatures.ReportParameterTestPredefinedComments,
            out predefinedCommentAssociations);

        Comments = GetData(predefinedCommentAssociations, freeTextComments);
    }

    private ObservableCollection<ViewUiCommentData> GetData(IEnumerable<PredefinedCommentAssociation> predefinedCommentAssociations,
        IEnumerable<FreeTextComment> freeTextComments)
    {
        var comments = _commentCollectionService.Collect(_loggedUserLanguageCode,
            predefinedCommentAssociations, freeTextComments, null);

        // Comments are sorted by DateTime ascending, then by Date descending among equal DateTime
        // values, so two comments with the same DateTime put the later Date first.
        var filter = comments.OrderBy(c => c.DateTime)
            .ThenByDescending(c => c.Date)
            .Select(c => new ViewUiCommentData(c));

        ObservableCollection<ViewUiCommentData> source = new ObservableCollection<ViewUiCommentData>(filter);


        // The report configuration is loaded again on every call.
        ReportConfiguration reportConfiguration = _loadReportConfigurationService.Load();

        // Photo comments come first, capped at IncludedPatientTestPhotoComment in sorted order,
        // followed by comments without a photo. For example, five photo comments, three text
        // comments and a limit of 2 give the two earliest photo comments and then the three text
        // comments. A limit of zero or below keeps no photo comments, and Union also drops
        // elements equal to one already taken.
        source = new ObservableCollection<ViewUiCommentData>(source.Where(c => c.PhotoImage is not null).Take(reportConfiguration.IncludedPatientTestPhotoComment)
            .Union(source.Where(c => c.PhotoImage is null)));

        return source;
    }


    /// <summary>
    /// This is collected comment data with a decoded photo added; the constructor copies each field
    /// of the given UiCommentData and shares the same photo byte array.
    /// </summary>
    public class ViewUiCommentData : UiCommentData
    {
        public ViewUiCommentData(UiCommentData data)
        {
            Id = data.Id;
            Type = data.Type;
            Comment = data.Comment;
            Date = data.Date;
            DateTime = data.DateTime;
            UserName = data.UserName;
            UserId = data.UserId;
            PhotoRawData = data.PhotoRawData;
        }

        public Image PhotoImage
        {
            get
            {
                // Null or empty raw data yields no image, and the photo filter and the text
                // subreport treat that as a text-only comment.
                if (PhotoRawData is not { Length: > 0 })
                {
                    return null;
                }

                // A new Image is decoded on every read, and each check of PhotoImage decodes the
                // bytes again. The stream is left open, since the Image needs it while the report
                // draws it.
                return Image.FromStream(new MemoryStream(PhotoRawData));
            }
        }
    }
}
