using System.Windows.Media.Animation;

namespace QuareVel.UserInterface.Wpf.WithDevExpress.SplashScreens.View;

// The fade-out storyboard is named in each view's resources, where the XAML compiler makes no
// field for it; these give the views the name their closing code uses.

public partial class OtoSplashScreen
{
    private Storyboard? Board => Resources["Board"] as Storyboard;
}

public partial class PathSplashScreen
{
    private Storyboard? Board => Resources["Board"] as Storyboard;
}

public partial class ZalrorioSplashScreen
{
    private Storyboard? Board => Resources["Board"] as Storyboard;
}
