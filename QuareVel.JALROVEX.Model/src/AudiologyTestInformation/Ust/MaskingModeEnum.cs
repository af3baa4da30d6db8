/*
 * Masking modes, with maskOff at 0 as the default value.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Ust
{
    public enum MaskingModeEnum
    {
        maskOff = 0,
        maskContra = 1,
        maskIpsi = 2,
    }
}
