namespace QuareVel.TestViewer.Contracts.Viewers;

/// <summary>
/// A test viewer that shows both ears' tests, through an <see cref="IBinauralTestViewerViewModel"/>.
/// </summary>
public interface IBinauralTestViewer : ITestViewer
{
}
