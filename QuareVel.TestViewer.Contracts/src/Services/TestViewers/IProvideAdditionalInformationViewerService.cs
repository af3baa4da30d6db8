using QuareVel.UserInterface.Contracts.Gui.Services.ViewModels;
using QuareVel.UserInterface.Contracts.Gui.Viewers;

namespace QuareVel.TestViewer.Contracts.Services.TestViewers;

/// <summary>
/// Service for providing additional information viewers.
/// </summary>
public interface IProvideAdditionalInformationViewerService<out TV, TVm>
    where TV : class, IViewer<TVm> where TVm : IProvideViewModelInitialization
{
    /// <summary>
    /// The out variance lets a provider of a derived viewer stand in for one of a base viewer type.
    /// </summary>
    TV Get();
}
