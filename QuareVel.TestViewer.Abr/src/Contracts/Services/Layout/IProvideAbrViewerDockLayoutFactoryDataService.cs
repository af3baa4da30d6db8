/*
 * Contract that returns the stock dock layout bytes for a test type.
 */
namespace QuareVel.TestViewer.Abr.Contracts.Services.Layout
{
    public interface IProvideAbrViewerDockLayoutFactoryDataService
    {
        byte[] GetLayout(int? testTypeCode);
    }
}
