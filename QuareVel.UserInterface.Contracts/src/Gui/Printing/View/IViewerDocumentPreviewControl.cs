namespace QuareVel.UserInterface.Contracts.Gui.Printing.View;

/// <summary>
/// The control inside a print preview view that shows the report document.
/// </summary>
public interface IViewerDocumentPreviewControl
{
}
