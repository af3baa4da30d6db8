namespace QuareVel.UserInterface.Contracts.Gui.Viewers;

/// <summary>
/// Offered by a viewer that needs the report parameters before it is rendered.
/// </summary>
public interface IProvideTestViewerPreprocessorService<in T>
{
    void Run(T parameter);
}
