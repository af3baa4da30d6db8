/*
 * Device labels as a running index from 0 to 20 in declaration order. These numbers are unrelated
 * to the DeviceType codes, and renumbering changes what any stored integer maps to.
 */
namespace QuareVel.JALROVEX.Model.DeviceManagement.Serials
{
    public enum DeviceLabel
    {
        Senti = 0,
        SentiPlus = 1,
        Sentiero = 2,
        SentieroPlus = 3,
        SentieroScreening = 4,
        SentieroScreening2 = 5,
        AuDX = 6, 
        AuDXPro = 7,
        SentieroAdvanced = 8,
        SentieroAdvancedScreening = 9,
        NavProOne = 10,
        Algo7i = 11,
        QScreen = 12,
        QDock = 13,
        SentiDesktop = 14,
        SentiDesktopFlex1 = 15,
        SentiDesktopFlex2 = 16,
        SentieroDesktop = 17,
        SentieroDesktopSynedor = 18,
        SentieroDesktopScreening = 19,
        AuDXProFlex = 20,
    }

}
