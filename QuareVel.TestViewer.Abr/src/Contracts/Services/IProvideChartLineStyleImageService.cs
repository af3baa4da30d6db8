/*
 * Contract that supplies the map from chart line style keys to bitmaps.
 */
using QuareVel.TestViewer.Abr.Model;

namespace QuareVel.TestViewer.Abr.Contracts.Services
{
    public interface IProvideChartLineStyleImageService
    {
        UiStyleBitmapMap Get();
    }
}
