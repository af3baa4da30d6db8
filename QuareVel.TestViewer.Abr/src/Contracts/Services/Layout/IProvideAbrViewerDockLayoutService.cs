/*
 * Contract for reading and storing dock layout bytes, keyed by nullable test type code.
 */
namespace QuareVel.TestViewer.Abr.Contracts.Services.Layout
{
    public interface IProvideAbrViewerDockLayoutService
    {
        byte[] GetLayout(int? testTypeCode);
        void SetLayout(int? testTypeCode, byte[] dockLayoutData);
    }
}
