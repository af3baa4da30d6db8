using System.Threading;
using System.Threading.Tasks;
using QuareVel.UserInterface.Model.ParameterSets;

namespace QuareVel.UserInterface.Contracts.Gui.Printing.Services;

/// <summary>
/// Shows, prints or saves the report that the parameter set describes.
/// </summary>
public interface IPrintPreviewService : IDisposable
{
    bool IsPreviewServiceAvailable { get; }

    void ShowPreviewDialog(ObjectParameterSet parameterSet);

    Task ShowPreviewDialogAsync(ObjectParameterSet parameterSet, CancellationToken cancellationToken);

    void ShowPrintDialog(ObjectParameterSet parameterSet);

    void Print(ObjectParameterSet parameterSet);

    bool TrySave(ObjectParameterSet parameterSet, out string filename);
}
