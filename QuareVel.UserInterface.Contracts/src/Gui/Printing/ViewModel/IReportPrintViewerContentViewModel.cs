/*
 * Declares initializing the report viewer content from a report parameter set, either
 * synchronously or as a cancellable task.
 */
using System.Threading;
using System.Threading.Tasks;
using QuareVel.UserInterface.Model.Reports;

namespace QuareVel.UserInterface.Contracts.Gui.Printing.ViewModel;

public interface IReportPrintViewerContentViewModel
{
    void Initialize(ReportParameterSet reportParameterSet);

    Task InitializeAsync(ReportParameterSet reportParameterSet, CancellationToken cancellationToken);
}
