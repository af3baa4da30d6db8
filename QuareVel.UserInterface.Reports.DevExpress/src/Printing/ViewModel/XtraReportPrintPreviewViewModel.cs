/*
 * Acts as the print preview view model by passing a report parameter set on to an injected report
 * viewer content view model. Both Initialize and InitializeAsync accept only a ReportParameterSet;
 * for anything else the set is stored as null and nothing further happens. For a valid set, a
 * PropertyChanged for the content view model is raised before that view model is initialized.
 * Dispose passes disposal on to the content view model when it implements IDisposable.
 */
using QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;
using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Model.Gui;
using QuareVel.UserInterface.Model.Reports;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuareVel.UserInterface.Reports.DevExpress.Printing.ViewModel;

public class XtraReportPrintPreviewViewModel : ObservableEntity, IPrintPreviewViewModel, IDisposable
{
	#region Fields

	private ReportParameterSet _reportParameterSet;

	private bool _isDisposed;

	#endregion

	#region Constructor

	public XtraReportPrintPreviewViewModel(IReportPrintViewerContentViewModel reportPrintViewerContentViewModel)
	{
		ReportPrintViewerContentViewModel = reportPrintViewerContentViewModel ?? throw new ArgumentNullException(nameof(reportPrintViewerContentViewModel));
	}

	#endregion

	#region Methods

	public void Initialize(object parameter)
	{
		// A non-matching argument replaces any earlier set with null.
		_reportParameterSet = parameter as ReportParameterSet;

		if (_reportParameterSet == null) return;

		OnPropertyChanged(nameof(ReportPrintViewerContentViewModel));
		ReportPrintViewerContentViewModel.Initialize(_reportParameterSet);
	}

	public async Task InitializeAsync(object parameter, CancellationToken cancellationToken)
	{
		_reportParameterSet = parameter as ReportParameterSet;

		if (_reportParameterSet == null) return;

		OnPropertyChanged(nameof(ReportPrintViewerContentViewModel));
		await ReportPrintViewerContentViewModel.InitializeAsync(_reportParameterSet, cancellationToken);
	}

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
			if (ReportPrintViewerContentViewModel is IDisposable reportViewerResourcesDisposable)
				reportViewerResourcesDisposable.Dispose();

			// _isDisposed is set only when disposing is true; the public Dispose always passes
			// true.
			_isDisposed = true;
		}
	}

	#endregion

	#region Properties

	public IReportPrintViewerContentViewModel ReportPrintViewerContentViewModel { get; }

	#endregion
}
