/*
 * Holds two known device EEPROM description strings as static text.
 */
namespace QuareVel.Device.Communication.Winodws.Ftdi22x.Model
{
    public static class FtdiEpromDescription
    {
        public static string Algo7I = "Zalrorio Algo7i";
        public static string SentieroDesktop = "Sentiero Desktop";
    }
}
