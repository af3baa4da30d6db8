/*
 * Per-point ASSR result codes. Worsethan, Simple and BetterEqual are 0xA01, 0xA02 and 0xA04. Each
 * code from Pass onward holds the same number as the same-named JalrovexTestResultDetail member,
 * e.g. Pass, 0x3377, is 13175 there.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr
{
    public enum AssrPointResult
    {
        Empty = 0,       
        Worsethan = 0xa01,
        Simple = 0xA02,
        BetterEqual = 0xA04,
        Pass = 0x3377,
        Referred = 0x7777,
        ProbeError = 0x7373,
        Abort = 0x4142,
        CalibrationAbort = 0x4143,
        CalibrationError = 0x4345,
        CalibrationTimeout = 0x4354,
        ElectrodeLoose = 0x454C,
        CalibrationLeaky = 0x4C46,
        CalibrationNoisy = 0x4E43,
        Unclear = 0x10fe,
        Undefined = 0x77FF,
    }
}
