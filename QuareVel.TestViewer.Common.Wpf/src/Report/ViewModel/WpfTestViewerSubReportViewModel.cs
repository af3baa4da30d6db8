/*
 * Builds the sub-report's data by resolving a test viewer control for the first test in the report
 * parameters and rendering it into one WpfTestViewerSubReportViewItemModel. Initialize needs
 * ReportResultImageWidth and ReportResultImageHeight set first. If either is zero, the parameter
 * is not a ReportParameterSet, or there are no tests, it returns and leaves ReportData unchanged.
 * Resolution and rendering go through InvokeOnUiThread, which uses the application dispatcher.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.IoC.Contracts.Services;
using QuareVel.TestViewer.Common.Wpf.Report.Models;
using QuareVel.TestViewer.Contracts.Viewers;
using QuareVel.UserInterface.Contracts.Gui.Model;
using QuareVel.UserInterface.Contracts.Gui.Viewers;
using QuareVel.UserInterface.Model.Reports;
using System.Windows;
using System.Windows.Controls;

namespace QuareVel.TestViewer.Common.Wpf.Report.ViewModel
{
  public class WpfTestViewerSubReportViewModel : IViewModel
  {
    private ITestViewer? _wpfProvideMonauralTestViewer;
    private readonly ITypeResolverService _typeResolverService;

    public int ReportResultImageWidth { get; set; }

    public int ReportResultImageHeight { get; set; }

    public WpfTestViewerSubReportViewModel(ITypeResolverService typeResolverService)
    {
      _typeResolverService = typeResolverService ?? throw new ArgumentNullException(nameof(typeResolverService));
    }

    public IEnumerable<WpfTestViewerSubReportViewItemModel>? ReportData { get; set; }

    public void Initialize(object? parameter)
    {
      if (ReportResultImageWidth == 0 || ReportResultImageHeight == 0)
      {
        return;
      }
      if (parameter is not ReportParameterSet reportParameterSet)
      {
        return;
      }

      reportParameterSet.TryGetComplexValue(Signatures.ReportParameterAudiologyTestInformationList, out IEnumerable<AudiologyTestInformation>? audiologyTests);

      var allAudiologyTests = audiologyTests?.ToList();

      if (allAudiologyTests == null || !allAudiologyTests.Any())
      {
        return;
      }

      var audiologyTest = allAudiologyTests.First();

      // The viewer type is chosen from the first test's TestTypeSignature, but all tests are
      // handed to the control.
      _wpfProvideMonauralTestViewer = InvokeOnUiThread(() => _typeResolverService.Resolve<ITestViewer>(audiologyTest?.TestTypeSignature));

      if (_wpfProvideMonauralTestViewer is not UserControl wpfTestViewerControl)
      {
        return;
      }

      // A viewer that implements the preprocessor interface receives the full parameter set before
      // it is rendered.
      if (_wpfProvideMonauralTestViewer is IProvideTestViewerPreprocessorService<ReportParameterSet> wpfProvideTestViewerPreprocessorService)
      {
        wpfProvideTestViewerPreprocessorService.Run(reportParameterSet);
      }

      ReportData = InvokeOnUiThread(() => new[] { new WpfTestViewerSubReportViewItemModel(wpfTestViewerControl, allAudiologyTests, ReportResultImageWidth, ReportResultImageHeight) });
    }

    /// <summary>
    /// Calls func directly when already on the application dispatcher's thread and otherwise blocks
    /// on Dispatcher.Invoke. With no func, application or dispatcher, it returns default without
    /// calling func.
    /// </summary>
    private T? InvokeOnUiThread<T>(Func<T> func)
    {
      if (func is null || Application.Current == null || Application.Current.Dispatcher == null)
      {
        return default;
      }

      if (Application.Current.Dispatcher.CheckAccess())
      {
        return func();
      }

      return Application.Current.Dispatcher.Invoke(func);
    }
  }
}
