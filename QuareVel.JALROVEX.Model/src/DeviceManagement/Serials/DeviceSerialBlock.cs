/*
 * Serial block identifiers as a running index from None at 0 to 23. The value is a position in the
 * list, not digits from the name, e.g. Sn7xxxx is 23.
 */
namespace QuareVel.JALROVEX.Model.DeviceManagement.Serials
{
    public enum DeviceSerialBlock
    {
        None = 0,
        Sn1xxxxx =1,
        Sn2xxxxx =2,
        Sn25xxxx =3,
        Sn26xxxx = 4,
        Sn28xxxx = 5,
        Sn29xxxx = 6,
        Sn3xxxxx = 7,
        Sn35xxxx = 8,
        Sn38xxxx = 9,
        Sn4xxxxx = 10,
        Sn45xxxx = 11,
        Sn451xxx = 12,
        Sn53xxxx = 13,
        Sn55xxxx = 14,
        Sn56xxxx = 15,
        Sn58xxxx = 16,
        Sn7xxxxx = 17,
        Sn9xxxxx = 18,
        Sn95xxxx = 19,
        Sn1xxxxxx = 20,
        Sn1xxx = 21,
        Sn2xxx = 22,
        Sn7xxxx = 23
    }

}
