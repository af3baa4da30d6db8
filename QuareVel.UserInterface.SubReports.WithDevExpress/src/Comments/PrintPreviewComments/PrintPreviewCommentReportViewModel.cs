/*
 * Builds the data behind the comment reports from the stored report configuration and a
 * ReportParameterSet. Each Initialize reloads the configuration and replaces PrintPreviewData with
 * a fresh object that carries the configured presence setting. It then reads the comment text and
 * the printing flag from the parameter set.
 */
using System;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;

namespace QuareVel.UserInterface.SubReports.WithDevExpress.Comments.PrintPreviewComments
{
    public class PrintPreviewCommentReportViewModel : ObservableEntity, IViewModel
    {
        /// <summary>
        /// Parameter key; the same string as the Name of the editable comment label in both report
        /// layouts.
        /// </summary>
        private const string CommentControlName = "_xrCommentPreviewLine";
        private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;

        /// <summary>
        /// Starts as an empty object, so a report reads no null before Initialize runs.
        /// </summary>
        public PrintPreviewCommentUiData PrintPreviewData { get; private set; }

        public PrintPreviewCommentReportViewModel(
            ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService)
        {
            this._loadReportConfigurationService = loadReportConfigurationService
                                                   ?? throw new ArgumentNullException(
                                                       nameof(loadReportConfigurationService));

            this.PrintPreviewData = new PrintPreviewCommentUiData();
        }

        public void Initialize(object parameter)
        {
            this.LoadData(parameter);
        }

        private void LoadData(object obj)
        {
            // Loaded on every call, so each print uses the current configuration.
            var reportConfiguration = _loadReportConfigurationService.Load();
            this.PrintPreviewData = new PrintPreviewCommentUiData
            {
                PrintPreviewCommentPresence =
                    (ReportPrintPreviewCommentPresence) reportConfiguration.PrintPreviewCommentPresence
            };

            var comment = default(string);
            var isPrinting = default(object);
            // Any other argument type, or null, leaves both lookups false.
            var parameterSet = obj as ReportParameterSet;
            var commentFounded = parameterSet?.TryGetComplexValue(CommentControlName, out comment) ?? false;
            var isPrintingFounded =
                parameterSet?.TryGetComplexValue(Signatures.ReportParameterIsPrinting, out isPrinting) ?? false;
            
            // With neither entry present, Comment stays null and IsPrinting false.
            if (!commentFounded && !isPrintingFounded)
                return;

            this.PrintPreviewData.Comment = comment;
            // True only for a boxed bool true; for example, a string "true" or a missing entry
            // gives false.
            this.PrintPreviewData.IsPrinting = isPrinting is bool value && value;
        }
    }
}
