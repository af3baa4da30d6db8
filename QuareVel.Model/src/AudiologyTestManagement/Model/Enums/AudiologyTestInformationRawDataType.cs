/*
 * Raw data format codes with explicit, spaced values of 100, 500 and 550.
 */
namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    public enum AudiologyTestInformationRawDataType
    {
        FlashData        = 100,
        Audble           = 500,
        Algo3I           = 550,
    }
}
