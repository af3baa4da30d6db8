/*
 * Picks one of three built-in dock layouts from the viewer resources by test type code. A null or
 * unlisted code gets the general ABR layout.
 */
using QuareVel.TestViewer.Abr.Contracts.Services.Layout;

namespace QuareVel.TestViewer.Abr.Services.Layout
{
    public class AbrDockingLayoutFactoryDataService : IProvideAbrViewerDockLayoutFactoryDataService
    {
        private const int AbrQuickEcochgTestTypeCode = 32967;
        private const int AbrQuickEcochgIntraOpTestTypeCode = 32960;
        private const int EAbrTestTypeCode = 32984;

        public byte[] GetLayout(int? testTypeCode)
        {
            // Two codes share the quick layout. A null code compares unequal to every constant, so
            // it falls through to the default.
            if (testTypeCode == AbrQuickEcochgTestTypeCode || testTypeCode == AbrQuickEcochgIntraOpTestTypeCode)
            {
                return AbrViewerResources.AbrQuickECochGViewerFactoryDockLayout;
            }

            if (testTypeCode == EAbrTestTypeCode)
            {
                return AbrViewerResources.EAbrViewerFactoryDockLayout;
            }

            return AbrViewerResources.AbrViewerFactoryDockLayout;
        }
    }
}
