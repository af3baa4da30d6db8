/*
 * Drives a report preview. It loads the report configuration, builds an IReport from the current
 * parameter set, renders its document and publishes it as DocumentSource for the view, while
 * IsWaiting gates the four commands. Initialize or InitializeAsync must run before any command,
 * since the parameter set and configuration are only assigned there. RefreshReport rebuilds the
 * report asynchronously; each new load first cancels and awaits the previous one and disposes the
 * old report. When the configuration hides empty comments, save and print first rebuild the report
 * with an is-printing parameter, run the operation, then drop that parameter and rebuild for the
 * preview.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.FileSystem.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.SystemConfigurationManagement.Model;
using QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services.Dialogs;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Wpf.WithDevExpress.Resources;
using ReportConfiguration = QuareVel.SystemConfigurationManagement.Model.ReportConfiguration;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.Printing.ViewModel
{
    internal class ReportPrintViewerContentViewModel : ObservableEntity, ISupportServices, IReportPrintViewerContentViewModel, IDisposable
    {
        private readonly ILogger _logger;
        private readonly IProvideDateTimeInformation _dateTimeService;
        private readonly IProvideFileSaveAsDialogService _fileSaveAsDialogService;
        private readonly IProvideFileSystemOperationsService _fileSystemHelperService;
        private readonly IProvideReportCreationService _reportCreationService;
        private readonly ICreateReportParameterService _reportParameterCreationService;
        private readonly ILoadConfigurationService<ReportConfiguration> _loadReportConfigurationService;

        private IReport? _report;
        private ReportConfiguration? _reportConfiguration;
        /// <summary>
        /// Load started by the latest RefreshReport and the source that can cancel it;
        /// DisposeOldDocumentSource reads, clears and cancels it.
        /// </summary>
        private (Task? Task, CancellationTokenSource? CancellationTokenSource) _runningTaskInfo;

        private bool _isDisposed;
        private bool _isWaiting;
        private IReport? _documentSource;
        private ReportParameterSet? _reportParameterSet;

        /// <summary>
        /// Looked up from ServiceContainer on each use; the null-forgiving operator assumes an
        /// IMessageBoxService is registered there by the time a save completes.
        /// </summary>
        private IMessageBoxService MessageBoxService => ServiceContainer.GetService<IMessageBoxService>()!;

        /// <summary>
        /// Raises PropertyChanged only when the value really changes; every can-execute check reads
        /// it, so all commands are blocked while it is true.
        /// </summary>
        public bool IsWaiting
        {
            get => _isWaiting;
            set
            {
                if (value == _isWaiting)
                {
                    return;
                }

                _isWaiting = value;
                OnPropertyChanged();
            }
        }

        public IReport? DocumentSource
        {
            get => _documentSource;
            private set
            {
                if (Equals(value, _documentSource))
                {
                    return;
                }

                _documentSource = value;
                OnPropertyChanged();
            }
        }

        public ReportParameterSet ReportParameterSet
        {
            // The null-forgiving getter relies on Initialize or InitializeAsync having assigned a
            // set first.
            get => _reportParameterSet!;
            private set
            {
                if (Equals(value, _reportParameterSet))
                {
                    return;
                }

                _reportParameterSet = value;
                OnPropertyChanged();
            }
        }


        public ICommand CustomSaveCommand { get; }

        public ICommand CustomPrintCommand { get; }

        public ICommand CustomPrintDirectCommand { get; }

        public ICommand RefreshReportCommand { get; }

        public ReportPrintViewerContentViewModel(ILogFactoryService logFactoryService,
                                                 IProvideDateTimeInformation dateTimeService,
                                                 IProvideFileSaveAsDialogService fileSaveAsDialogService,
                                                 IProvideFileSystemOperationsService fileSystemHelperService,
                                                 IProvideReportCreationService reportCreationService,
                                                 ICreateReportParameterService reportParameterCreationService,
                                                 ILoadConfigurationService<ReportConfiguration> loadReportConfigurationService)
        {
            if (logFactoryService == null)
            {
                throw new ArgumentNullException(nameof(logFactoryService));
            }

            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _fileSaveAsDialogService = fileSaveAsDialogService ?? throw new ArgumentNullException(nameof(fileSaveAsDialogService));
            _fileSystemHelperService = fileSystemHelperService ?? throw new ArgumentNullException(nameof(fileSystemHelperService));
            _reportCreationService = reportCreationService ?? throw new ArgumentNullException(nameof(reportCreationService));
            _reportParameterCreationService = reportParameterCreationService ?? throw new ArgumentNullException(nameof(reportParameterCreationService));
            _loadReportConfigurationService = loadReportConfigurationService ?? throw new ArgumentNullException(nameof(loadReportConfigurationService));

            _logger = logFactoryService.Create(Constants.LoggerName);

            // The container is owned by this view model; MessageBoxService resolves from it.
            ServiceContainer = new ServiceContainer(this);

            // Each command is enabled only while its matching availability method returns true.
            CustomSaveCommand = new AsyncCommand(Save, IsSaveAvailable);
            CustomPrintCommand = new AsyncCommand(Print, IsPrintAvailable);
            CustomPrintDirectCommand = new AsyncCommand(PrintDirect, IsPrintDirectAvailable);
            RefreshReportCommand = new AsyncCommand(RefreshReport, IsRefreshReportAvailable);
        }

        /// <summary>
        /// Synchronous initialization: failures in report creation are logged and leave
        /// DocumentSource empty.
        /// </summary>
        public void Initialize(ReportParameterSet reportParameterSet)
        {
            // InitializeDocumentSource catches every exception, so the reset below is reached
            // unless the configuration load throws.
            IsWaiting = true;

            ReportParameterSet = reportParameterSet;
            _reportConfiguration = _loadReportConfigurationService.Load();

            InitializeDocumentSource();

            IsWaiting = false;
        }

        /// <summary>
        /// On cancellation the exception ends here and the reset of IsWaiting below is skipped;
        /// other load failures are logged and then rethrown to the caller.
        /// </summary>
        public async Task InitializeAsync(ReportParameterSet reportParameterSet, CancellationToken cancellationToken)
        {
            try
            {
                IsWaiting = true;

                ReportParameterSet = reportParameterSet;
                _reportConfiguration = _loadReportConfigurationService.Load();

                await InitializeDocumentSourceAsync(cancellationToken);

                IsWaiting = false;
            }
            catch (OperationCanceledException) { }
        }

        private void InitializeDocumentSource()
        {
            try
            {
                // DisposeOldDocumentSource captures and clears _report before its first await, so
                // the assignment just below is not overwritten even though the old report may be
                // disposed later, after any running load finishes.
                DisposeOldDocumentSource();

                _report = _reportCreationService.TryCreate<IReport>(ReportParameterSet);
                // A null result is turned into an exception so that it shares the logging path
                // below.
                if (_report == null)
                {
                    throw new ApplicationException("There was an error while creating an instance of the requested report.");
                }

                _report.CreateDocument();

                DocumentSource = _report;
            }
            catch (Exception exception)
            {
                string? nameInformation = null;
                // When the parameter set carries report information, its name is added to the log
                // message; a report named Summary gives "Failure while creating an instance of a
                // report (Summary)."
                if (ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterReportInformation, out ReportInformation? reportInformation))
                {
                    nameInformation = " (" + reportInformation!.ReportName + ")";
                }
                _logger.Error(exception, "Failure while creating an instance of a report" + (nameInformation ?? string.Empty) + ".");
            }
        }

        /// <summary>
        /// Unlike the synchronous version, this one rethrows failures not caused by cancellation
        /// and stays silent on OperationCanceledException.
        /// </summary>
        private async Task InitializeDocumentSourceAsync(CancellationToken cancellationToken)
        {
            try
            {
                DisposeOldDocumentSource();

                var report = await _reportCreationService.TryCreateAsync<IReport>(ReportParameterSet, cancellationToken);
                if (report == null)
                {
                    throw new ApplicationException("There was an error while creating an instance of the requested report.");
                }

                // A report created after cancellation is never shown and is disposed here, as the
                // load that cancelled this one no longer holds it.
                if (cancellationToken.IsCancellationRequested)
                {
                    report.Dispose();
                    return;
                }

                // The report is stored before its document is built, so a newer load can cancel
                // this one and still dispose this report.
                _report = report;
                // The token given to Task.Run only prevents a start that has not happened yet; a
                // CreateDocument already running is not interrupted.
                await CallCreateDocumentAsync(_report, cancellationToken);

                // The preview only receives a report whose document is fully built.
                DocumentSource = _report;
            }
            catch (OperationCanceledException) { }
            catch (Exception exception)
            {
                // After cancellation a failure is taken as a result of it: it is logged with an
                // explanation and not rethrown.
                if (cancellationToken.IsCancellationRequested)
                {
                    _logger.Error(exception, "A report initialization was canceled. There might be exceptions logged before this point, that were triggered by this cancellation. Those previous exceptions can be safely ignored.");
                    return;
                }

                string? nameInformation = null;
                if (ReportParameterSet.TryGetComplexValue(Signatures.ReportParameterReportInformation, out ReportInformation? reportInformation))
                {
                    nameInformation = " (" + reportInformation!.ReportName + ")";
                }
                _logger.Error(exception, "Failure while creating an instance of a report" + (nameInformation ?? string.Empty) + ".");

                // The rethrown exception reaches RefreshReport's await and from there the command
                // or InitializeAsync.
                throw;
            }
        }

        private async Task CallCreateDocumentAsync(IReport report, CancellationToken cancellationToken)
        {
            await Task.Run(report.CreateDocument, cancellationToken);
        }

        private bool IsSaveAvailable()
        {
            // Save, print and direct print all need a built report and no operation in progress.
            return DocumentSource != null && !IsWaiting;
        }

        private async Task Save()
        {
            if (DocumentSource == null)
            {
                return;
            }

            // With HiddenIfEmpty the report is regenerated with the printing parameter set before
            // exporting, then regenerated back for the preview.
            if ((ReportPrintPreviewCommentPresence)_reportConfiguration!.PrintPreviewCommentPresence == ReportPrintPreviewCommentPresence.HiddenIfEmpty)
            {
                await SetPrintPreviewCommentUiAndRunOperation(ConfirmSaveToPdfAndExecute);
            }
            else
            {
                await ConfirmSaveToPdfAndExecute();
            }

            async Task ConfirmSaveToPdfAndExecute()
            {
                // The proposed name comes from BuildExportFilename; it is passed by ref so the
                // dialog can hand back the path the user picked.
                var filePath = BuildExportFilename();
                var saveImageOrDocument = false;
                try
                {
                    var dialogButtonResult = _fileSaveAsDialogService.ShowFileSaveAsDialog(Resources.Resources.ReportPrintViewerContentViewModel_SaveToPdf_DialogTitle,
                                                                                           "*.pdf",
                                                                                           new()
                                                                                           {
                                                                                               {
                                                                                                   "*.pdf",
                                                                                                   "Portable Document File"
                                                                                               }
                                                                                           },
                                                                                           ref filePath);

                    // IsWaiting is set whether or not the dialog was confirmed and is reset below
                    // in every case, since the catch ends every failure here.
                    IsWaiting = true;

                    if (dialogButtonResult)
                    {
                        var pdfExportOptions = new PdfExportOptions
                                               {
                                                   ConvertImagesToJpeg = true,
                                                   Compressed = true,
                                                   ImageQuality = PdfJpegImageQuality.High
                                               };

                        // The export runs on a thread pool thread; the report is reached through
                        // IDocumentSource to get its printing system.
                        await Task.Run(() => ((IDocumentSource)DocumentSource).PrintingSystemBase.ExportToPdf(filePath, pdfExportOptions));

                        saveImageOrDocument = true;
                    }
                }
                catch (Exception exception)
                {
                    _logger.Error(exception, "Failure while saving PDF document {0}", filePath);
                }

                IsWaiting = false;

                // Only a finished export shows the confirmation; a cancelled dialog or a logged
                // failure shows nothing.
                if (saveImageOrDocument)
                {
                    MessageBoxService.ShowMessage(Resources.Resources.ReportPrintViewerContentViewModel_SaveToPdf_SaveConfirmationMessage + " '" + filePath + '\'', Resources.Resources.ReportPrintViewerContentViewModel_SaveToPdf_DialogTitle);
                }
            }
        }

        private bool IsPrintAvailable()
        {
            return DocumentSource != null && !IsWaiting;
        }

        /// <summary>
        /// The block lambdas below return nothing, so they bind to the Action overload of
        /// SetPrintPreviewCommentUiAndRunOperation.
        /// </summary>
        private async Task Print()
        {
            if ((ReportPrintPreviewCommentPresence)_reportConfiguration!.PrintPreviewCommentPresence == ReportPrintPreviewCommentPresence.HiddenIfEmpty)
            {
                await SetPrintPreviewCommentUiAndRunOperation(() =>
                                                              {
                                                                  PrintHelper.Print(DocumentSource);
                                                              });
            }
            else
            {
                PrintHelper.Print(DocumentSource);
            }
        }

        private bool IsPrintDirectAvailable()
        {
            return DocumentSource != null && !IsWaiting;
        }

        private async Task PrintDirect()
        {
            if ((ReportPrintPreviewCommentPresence)_reportConfiguration!.PrintPreviewCommentPresence == ReportPrintPreviewCommentPresence.HiddenIfEmpty)
            {
                await SetPrintPreviewCommentUiAndRunOperation(() =>
                                                              {
                                                                  PrintHelper.PrintDirect(DocumentSource);
                                                              });
            }
            else
            {
                PrintHelper.PrintDirect(DocumentSource);
            }
        }

        private bool IsRefreshReportAvailable()
        {
            // Refresh needs no document, so a load that failed can be retried.
            return !IsWaiting;
        }

        private async Task RefreshReport()
        {
            IsWaiting = true;

            var cancellationTokenSource = new CancellationTokenSource();
            // InitializeDocumentSourceAsync runs synchronously up to its first await, and its
            // DisposeOldDocumentSource call still finds the previous load in _runningTaskInfo, so
            // that load is cancelled; only then is the new load recorded on the next line, which
            // keeps it from cancelling itself.
            var task = InitializeDocumentSourceAsync(cancellationTokenSource.Token);
            _runningTaskInfo = (task, cancellationTokenSource);

            try
            {
                await task;
            }
            finally
            {
                // IsWaiting is reset even when the load throws; the exception still propagates.
                IsWaiting = false;
            }
        }

        /// <summary>
        /// Adds an is-printing parameter set to true and rebuilds, runs the operation on that
        /// report, then replaces the set with a copy lacking every parameter of that name, compared
        /// with the invariant culture, and rebuilds again for the preview.
        /// </summary>
        private async Task SetPrintPreviewCommentUiAndRunOperation(Func<Task> operationAsync)
        {
            ReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterIsPrinting, true));
            await RefreshReport();

            await operationAsync.Invoke();

            // Going through the setter raises PropertyChanged when the new set is not equal to the
            // old one, so bindings to ReportParameterSet receive the filtered set.
            ReportParameterSet = new ReportParameterSet(ReportParameterSet.Where(p => !string.Equals(p.Name, Signatures.ReportParameterIsPrinting, StringComparison.InvariantCulture)));
            await RefreshReport();
        }

        /// <summary>
        /// Same sequence as the overload above, for a synchronous operation.
        /// </summary>
        private async Task SetPrintPreviewCommentUiAndRunOperation(Action operation)
        {
            ReportParameterSet.Add(_reportParameterCreationService.Create(Signatures.ReportParameterIsPrinting, true));
            await RefreshReport();

            operation.Invoke();

            ReportParameterSet = new ReportParameterSet(ReportParameterSet.Where(p => !string.Equals(p.Name, Signatures.ReportParameterIsPrinting, StringComparison.InvariantCulture)));
            await RefreshReport();
        }

        /// <summary>
        /// The name starts with the file system service's name for the current time, then gets "__"
        /// plus the patient's Id and "__" plus its PatientRecordNumber when present; base "X", Id
        /// "42" and record number "R7" give "X__42__R7".
        /// </summary>
        private string BuildExportFilename()
        {
            var filename = new StringBuilder();

            filename.Append(_fileSystemHelperService.BuildFileName(_dateTimeService.Now));

            if (ReportParameterSet != null && ReportParameterSet.TryGetComplexValue("Patient", out object? patientModel))
            {
                if (patientModel != null)
                {
                    // The patient model is read by reflection, so any type with string properties
                    // of these names works; properties of other types give null and are skipped.
                    Type modelType = patientModel.GetType();

                    PropertyInfo? patientIdProperty = modelType.GetProperty("Id");
                    string? uniqueId = patientIdProperty?.GetValue(patientModel) as string;
                    if (!string.IsNullOrEmpty(uniqueId))
                    {
                        filename.AppendFormat("__{0}", uniqueId);
                    }

                    PropertyInfo? patientRecordNumberProperty = modelType.GetProperty("PatientRecordNumber");
                    string? patientRecordNumber = patientRecordNumberProperty?.GetValue(patientModel) as string;
                    // Only the record number is checked with IsFileNameValid before it is
                    // appended.
                    if (!string.IsNullOrEmpty(patientRecordNumber) && _fileSystemHelperService.IsFileNameValid(patientRecordNumber))
                    {
                        filename.AppendFormat("__{0}", patientRecordNumber);
                    }
                }
            }

            return filename.ToString();
        }

        /// <summary>
        /// Being async void, this cannot be awaited by callers. Everything before the first await
        /// runs at once, so the fields are already cleared when the call returns, while cancelling,
        /// waiting for the old load and disposing the old report may finish later.
        /// </summary>
        private async void DisposeOldDocumentSource()
        {
            var (runningTask, runningCancellationTokenSource) = _runningTaskInfo;
            var report = _report;
            _runningTaskInfo = (null, null);
            _report = null;
            DocumentSource = null;

            // A load that sees its token cancelled ends without rethrowing, whether it stops on
            // OperationCanceledException or on another failure.
            runningCancellationTokenSource?.Cancel();

            if (runningTask != null)
            {
                try
                {
                    await runningTask;
                }
                catch (Exception)
                {
                    // Failures of the previous load were already logged by that load.
                }
            }

            // The captured report is disposed only after the old load has ended, so it is not
            // disposed while that load may still be building it.
            report?.Dispose();
        }

        public IServiceContainer ServiceContainer { get; }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The flag is only set on the disposing path; DisposeOldDocumentSource releases the
        /// current report and stops any running load.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                DisposeOldDocumentSource();

                _isDisposed = true;
            }
        }
    }
}
