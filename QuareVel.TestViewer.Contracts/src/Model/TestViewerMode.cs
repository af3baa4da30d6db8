namespace QuareVel.TestViewer.Contracts.Model;

/// <summary>
/// Picks whether a viewer draws for interactive screen use or for report output.
/// </summary>
public enum TestViewerMode
{
    UserInterface,
    Report,

    // Names the callers use for screen use.
    Default = UserInterface,
    Execution = UserInterface,
}
