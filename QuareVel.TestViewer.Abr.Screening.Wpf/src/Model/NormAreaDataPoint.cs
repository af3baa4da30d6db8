/*
 * A bindable point for the norm-area band: an X position with a vertical span from YStart to YEnd.
 * Each property change raises notifications through the DevExpress ViewModelBase.
 */
using DevExpress.Mvvm;

namespace QuareVel.TestViewer.Abr.Screening.Wpf.Model
{
    public class NormAreaDataPoint : ViewModelBase
    {
        public double X
        {
            get => GetProperty(() => X);
            set => SetProperty(() => X, value);
        }

        public double YStart
        {
            get => GetProperty(() => YStart);
            set => SetProperty(() => YStart, value);
        }

        public double YEnd
        {
            get => GetProperty(() => YEnd);
            set => SetProperty(() => YEnd, value);
        }

        public NormAreaDataPoint(double x, double yStart, double yEnd)
        {
            X = x;
            YStart = yStart;
            YEnd = yEnd;
        }
    }
}
