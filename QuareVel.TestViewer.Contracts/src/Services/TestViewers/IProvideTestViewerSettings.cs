namespace QuareVel.TestViewer.Contracts.Services.TestViewers;

/// <summary>
/// Settings for the test viewers.
/// </summary>
public interface IProvideTestViewerSettings<out T>
where T: class
{
    /// <summary>
    /// Returns the settings object of type T for a viewer.
    /// </summary>
    T Get();
}
