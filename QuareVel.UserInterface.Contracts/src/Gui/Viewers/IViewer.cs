using QuareVel.UserInterface.Contracts.Gui.Services;

namespace QuareVel.UserInterface.Contracts.Gui.Viewers;

/// <summary>
/// A viewer that works on a <typeparamref name="TViewModel"/>. The view model property is left to
/// each viewer, because a binaural test viewer stands as a test viewer with another view model type.
/// </summary>
public interface IViewer<TViewModel> : IProvideStartOperation, IProvideSuspendOperation
{
}
