/*
 * Opens print previews and saves reports to PDF or PNG files. Each preview gets its own lifetime
 * scope, from which the view is resolved. The view, its scope and, for async starts, the start
 * task and its cancellation handles are kept in a dictionary keyed by the view's hash code until
 * the view's Closed event removes and disposes them. IsPreviewServiceAvailable is recomputed after
 * each open and close, and is true only while fewer previews than the limit are open. TrySave
 * builds the report through the report creation service, exports it into the spool directory and
 * reports the outcome as a bool. ShowPrintDialog and Print throw NotSupportedException.
 */
using DevExpress.Drawing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using QuareVel.Configuration.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.Services;
using QuareVel.UserInterface.Contracts.Gui.Printing.View;
using QuareVel.UserInterface.Contracts.Gui.Services;
using QuareVel.UserInterface.Contracts.Reports.Services;
using QuareVel.UserInterface.Model.ParameterSets;
using QuareVel.UserInterface.Model.Printing;
using QuareVel.UserInterface.Model.Reports;
using QuareVel.UserInterface.Reports.DevExpress.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.UserInterface.Reports.DevExpress.Printing.Services;

/// <summary>
/// Service for print and print-preview of reports based on DevExpress XtraReports.
/// </summary>
public class XtraReportPrintPreviewService : IPrintPreviewService, INotifyPropertyChanged, IDisposable
{
	#region Fields

	private readonly ILogger _logger;
	private readonly ICreateLifetimeScopeService _typeResolverService;
	private readonly IProvideReportCreationService _reportCreationService;
	private readonly ILoadConfigurationService<PrintConfigurationSettings> _printConfigurationService;

	/// <summary>
	/// Tracks open previews. The key is the view's GetHashCode value. Entries are added by both
	/// show methods and removed by DisposeAndRemovePrintPreviewLifetimeScope.
	/// </summary>
	private readonly Dictionary<int, PrintPreviewInformationSet> _printPreviewInformation;

	private bool _isDisposed;
	private bool _isPreviewServiceAvailable;

	/// <summary>
	/// Limit used by CheckServiceAvailability: with 1, the service reports itself unavailable as
	/// soon as one preview is tracked.
	/// </summary>
	private readonly int _maxNumberOfOpenPrintPreviewsInParallel = 1;

	#endregion //Fields

	#region Constructor

	public XtraReportPrintPreviewService(ILogFactoryService logFactoryService, ITypeResolverService typeResolverService, IProvideReportCreationService reportCreationService, ILoadConfigurationService<PrintConfigurationSettings> printConfigurationService)
	{
		if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

		// The field is typed ICreateLifetimeScopeService, so this assignment compiles only because
		// ITypeResolverService converts to that interface.
		_typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
		_reportCreationService = reportCreationService ?? throw new ArgumentNullException(nameof(reportCreationService));
		_printConfigurationService = printConfigurationService ?? throw new ArgumentNullException(nameof(printConfigurationService));

		_logger = logFactoryService.Create(Reports.DevExpress.Model.Constants.LoggerName);
		_printPreviewInformation = [];

		// The dictionary is empty and the backing field starts false, so this sets availability to
		// true (0 < 1) and raises PropertyChanged once.
		CheckServiceAvailability();
	}

	#endregion //Constructor

	#region Methods

	public void ShowPreviewDialog(ObjectParameterSet parameterSet)
	{
		try
		{
			// Each call creates a new scope named after this method. If no view type is
			// registered, it returns without tracking anything.
			ITypeResolverService typeResolver = _typeResolverService.CreateLifetimeScope(nameof(ShowPreviewDialog));

			if (!typeResolver.IsResolvable<IPrintPreviewView>())
				return;

			IPrintPreviewView printPreview = typeResolver.Resolve<IPrintPreviewView>();

			PrintPreviewInformationSet printPreviewInformation = new()
			{
				PrintPreviewView = printPreview,
				ResolverService = typeResolver,
			};

			// The entry and the Closed handler are set up before Start, so a close during startup
			// finds the entry. Add throws on a duplicate key, and the catch below logs and
			// rethrows that exception.
			_printPreviewInformation.Add(printPreview.GetHashCode(), printPreviewInformation);
			printPreview.Closed += OnPrintPreviewClosed;

			ReportParameterSet reportParameterSet = [];

			foreach (object parameterObject in parameterSet)
			{
				// Only entries that are KeyValuePair<string, object> with a ReportParameter value
				// are copied. Other entries are skipped, and if none match an empty set is passed
				// on.
				if (parameterObject is KeyValuePair<string, object> parameter && parameter.Value is ReportParameter reportParameter)
				{
					reportParameterSet.Add(reportParameter);
				}
			}

			// A view without IProvideStartOperation is not started. A Start that returns false
			// becomes an exception, which is logged and rethrown.
			if (printPreview is IProvideStartOperation provideStartOperationPrintPreview && !provideStartOperationPrintPreview.Start(reportParameterSet))
				throw new ApplicationException("There was an error while creating the print preview window. Look for more information in previous exceptions inside the log file.");

			// Recounts after adding the entry. With a limit of one, this turns
			// IsPreviewServiceAvailable to false.
			CheckServiceAvailability();
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while showing print preview");
			throw;
		}
	}

	/// <summary>
	/// Same flow as ShowPreviewDialog, but the view is started through StartAsync and the caller's
	/// token is tied to closing the view.
	/// </summary>
	public async Task ShowPreviewDialogAsync(ObjectParameterSet parameterSet, CancellationToken cancellationToken)
	{
		try
		{
			ITypeResolverService typeResolver = _typeResolverService.CreateLifetimeScope(nameof(ShowPreviewDialogAsync));

			if (!typeResolver.IsResolvable<IPrintPreviewView>())
				return;

			IPrintPreviewView printPreview = typeResolver.Resolve<IPrintPreviewView>();

			PrintPreviewInformationSet printPreviewInformation = new()
			{
				PrintPreviewView = printPreview,
				ResolverService = typeResolver,
			};

			_printPreviewInformation.Add(printPreview.GetHashCode(), printPreviewInformation);
			printPreview.Closed += OnPrintPreviewClosed;

			ReportParameterSet reportParameterSet = [];

			foreach (object parameterObject in parameterSet)
			{
				if (parameterObject is KeyValuePair<string, object> parameter && parameter.Value is ReportParameter reportParameter)
				{
					reportParameterSet.Add(reportParameter);
				}
			}

			if (printPreview is IProvideAsyncStartOperation provideStartOperationPrintPreview)
			{
				int printPreviewId = printPreview.GetHashCode();

				// This token source belongs to the view. Closing the view cancels it, independent
				// of the caller's token.
				CancellationTokenSource printPreviewTokenSource = new();
				// When the caller cancels, the view is closed only if it is still tracked. Closing
				// runs OnPrintPreviewClosed, which cancels the view's token source and later
				// disposes this registration.
				CancellationTokenRegistration printPreviewTokenRegistration = cancellationToken.Register(() =>
				{
					if (_printPreviewInformation.ContainsKey(printPreviewId))
						printPreview.Close();
				});

				Task<bool> task = provideStartOperationPrintPreview.StartAsync(printPreviewTokenSource.Token, reportParameterSet);
				// Stored before the await, so a close during the await can find the task and the
				// token handles.
				printPreviewInformation.AsyncInformation = new PrintPreviewInformationSet.AsyncInformationSet()
				{
					Task = task,
					TokenSource = printPreviewTokenSource,
					TokenRegistration = printPreviewTokenRegistration,
				};

				// A false result is a failure only when the view's own token was not cancelled. A
				// start ended by closing the view returns normally.
				if (!await task && !printPreviewTokenSource.IsCancellationRequested)
					throw new ApplicationException("There was an error while creating the print preview window. Look for more information in previous exceptions inside the log file.");
			}

			CheckServiceAvailability();
		}
		catch (Exception ex)
		{
			_logger.Error(ex, "Failure while showing print preview");
			throw;
		}
	}

	public void ShowPrintDialog(ObjectParameterSet parameterSet)
	{
		// Always throws.
		throw new NotSupportedException();
	}

	#endregion

	#region Properties

	public bool IsPreviewServiceAvailable
	{
		get { return _isPreviewServiceAvailable; }
		private set
		{
			// PropertyChanged is raised only when the value actually changes.
			if (value == _isPreviewServiceAvailable) return;

			_isPreviewServiceAvailable = value;
			OnPropertyChanged(nameof(IsPreviewServiceAvailable));
		}
	}

	#endregion

	#region Printing

	public void Print(ObjectParameterSet parameterSet)
	{
		// Always throws.
		throw new NotSupportedException();
	}

	public bool TrySave(ObjectParameterSet parameterSet, out string filename)
	{
		filename = string.Empty;
		
		// A missing output format, or one that is not a ReportOutputType, falls back to Pdf.
		if (!parameterSet.TryGet(Signatures.ReportParameterOutputFormat, out object outputTypeObj) || outputTypeObj is not ReportOutputType)
			outputTypeObj = ReportOutputType.Pdf;

		ReportOutputType outputType = (ReportOutputType)outputTypeObj;

		// Without report information it returns false, and filename stays empty.
		if (!parameterSet.TryGet(Signatures.ReportParameterReportInformation, out object reportInformationObj) || reportInformationObj is not ReportInformation reportInformation)
			return false;

		PrintConfigurationSettings printConfigurationSettings = _printConfigurationService.Load();

		//check if a valid filename was defined
		if (parameterSet.TryGet(Signatures.ReportParameterFileName, out object fileNameObj) && fileNameObj is string fileNameString && !string.IsNullOrEmpty(Path.GetExtension(fileNameString)))
		{
			// A supplied name is used only if it has an extension. That extension is stripped
			// because the export step appends its own.
			if (!string.IsNullOrEmpty(Path.GetExtension(fileNameString)))
				filename = Path.ChangeExtension(fileNameString, null);

			// A relative name goes under the configured spool directory. Example: "invoice.txt"
			// becomes "invoice", then "<spool>/invoice", and after a PDF export
			// "<spool>/invoice.PDF". A rooted path keeps its own folder.
			if (!Path.IsPathRooted(filename))
				filename = Path.Combine(printConfigurationSettings.SpoolDirectory, filename);
		}
		else
		{
			//if no filename is defined we create one with a GUID inside the spool directory
			filename = Path.Combine(printConfigurationSettings.SpoolDirectory, $"{Guid.NewGuid()}");
		}

		XtraReport report;
		try
		{
			ReportParameterSet reportParameterSet = [];

			foreach (object parameterObject in parameterSet)
			{
				if (parameterObject is KeyValuePair<string, object> parameter && parameter.Value is ReportParameter reportParameter)
				{
					reportParameterSet.Add(reportParameter);
				}
			}

			// Errors during creation are logged with the report name and turn into false. A null
			// report returns false without logging.
			XtraReport tryCreate = _reportCreationService.TryCreate<XtraReport>(reportParameterSet);
			
			if (tryCreate == null)
				return false;

			report = tryCreate;
		}
		catch (Exception ex)
		{
			_logger.Error(ex, $"An error occurred when creating the print report {reportInformation.ReportName}.");
			return false;
		}

		try
		{
			if (outputTypeObj is ReportOutputType)
			{
				// Only Pdf and Png are handled. Any other output type exports nothing and still
				// returns true.
				switch (outputType)
				{
					case ReportOutputType.Pdf:
						PdfExportOptions exportPdf = report.ExportOptions.Pdf;
						if (exportPdf != null)
						{
							// Turns off compression and uses the highest JPEG quality for images
							// in the PDF.
							exportPdf.Compressed = false;
							exportPdf.ImageQuality = PdfJpegImageQuality.Highest;
						}

						// The extension is added before exporting, so filename holds the path of
						// the written file.
						filename += ".PDF";
						report.ExportToPdf(filename);
						break;

					case ReportOutputType.Png:
						ImageExportOptions exportPng = report.ExportOptions.Image;
						if (exportPng != null)
						{
							// Converts the System.Drawing PNG format to a DXImageFormat with an
							// explicit conversion.
							exportPng.Format = (DXImageFormat)ImageFormat.Png;
						}

						filename += ".PNG";
						report.ExportToImage(filename);
						break;
				};
			}
		}
		catch (Exception ex)
		{
			_logger.Error(ex, $"Failure while saving report to file");
			return false;
		}
		finally
		{
			// The created report is disposed on every path, including a failed export.
			report.Dispose();
		}

		return true;
	}

	#endregion

	#region Private methods

	private void OnPrintPreviewClosed(object sender, EventArgs args)
	{
		if (sender is not IPrintPreviewView printPreview) return;

		// Removes the handler before cleanup, so the service keeps no subscription on a closed
		// view.
		printPreview.Closed -= OnPrintPreviewClosed;

		DisposeAndRemovePrintPreviewLifetimeScope(printPreview);
	}

	/// <summary>
	/// Runs as async void, so callers go on before the await on the start task completes. The entry
	/// is removed only after that await. Views that are not tracked are ignored.
	/// </summary>
	private async void DisposeAndRemovePrintPreviewLifetimeScope(IPrintPreviewView printPreview)
	{
		if (printPreview == null) return;

		int printPreviewId = printPreview.GetHashCode();
		if (_printPreviewInformation.ContainsKey(printPreviewId))
		{
			PrintPreviewInformationSet printPreviewInformation = _printPreviewInformation[printPreviewId];

			if (printPreviewInformation.AsyncInformation != null)
			{
				PrintPreviewInformationSet.AsyncInformationSet asyncInfo = printPreviewInformation.AsyncInformation;
				// Cancelling the view's token lets StartAsync finish. It is awaited before the
				// registration on the caller's token is disposed.
				asyncInfo.TokenSource.Cancel();

				await asyncInfo.Task;

				asyncInfo.TokenRegistration.Dispose();
			}

			// Disposes the lifetime scope created for this preview in the show method.
			printPreviewInformation.ResolverService?.Dispose();
			_printPreviewInformation.Remove(printPreviewId);

			GC.Collect();
			// With the entry gone the count drops. With one slot, availability returns to true.
			CheckServiceAvailability();
		}
	}

	private void CheckServiceAvailability()
	{
		// Example with a limit of 1: no preview open gives 0 < 1, true; one open gives false.
		IsPreviewServiceAvailable = _printPreviewInformation.Count < _maxNumberOfOpenPrintPreviewsInParallel;
	}

	#endregion

	#region IDisposable related methods

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	private void Dispose(bool disposing)
	{
		if (_isDisposed) return;

		if (disposing)
		{
			// Passes each tracked preview to the cleanup method. _isDisposed is set even when
			// disposing is false.
			foreach (PrintPreviewInformationSet set in _printPreviewInformation.Values)
			{
				DisposeAndRemovePrintPreviewLifetimeScope(set.PrintPreviewView);
			}
		}

		_isDisposed = true;
	}

	#endregion

	#region INotifyPropertyChanged related methods

	public event PropertyChangedEventHandler PropertyChanged;

	protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	#endregion

	#region Classes

	/// <summary>
	/// Bookkeeping for one open preview: the view and its lifetime scope, plus, only for async
	/// starts, the start task, the view's token source and the registration on the caller's token.
	/// </summary>
	private class PrintPreviewInformationSet
	{
		public class AsyncInformationSet
		{
			public Task Task { get; set; }
			public CancellationTokenSource TokenSource { get; set; }
			public CancellationTokenRegistration TokenRegistration { get; set; }
		}

		public IPrintPreviewView PrintPreviewView { get; set; }
		public ITypeResolverService ResolverService { get; set; }
		public AsyncInformationSet AsyncInformation { get; set; }
	}

	#endregion
}
