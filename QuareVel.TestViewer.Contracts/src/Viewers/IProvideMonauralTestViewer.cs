namespace QuareVel.TestViewer.Contracts.Viewers;

/// <summary>
/// A test viewer that shows one ear's test.
/// </summary>
public interface IProvideMonauralTestViewer : ITestViewer
{
}
