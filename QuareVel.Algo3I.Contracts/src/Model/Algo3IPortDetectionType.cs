/*
 * Chooses how the port is found; FtdiDongleDetection is 0, so a new Algo3IConfigurationSetting
 * starts with it, because its constructor leaves this property unset.
 */
namespace QuareVel.Algo3I.Contracts.Model
{
    public enum Algo3IPortDetectionType
    {
        FtdiDongleDetection = 0,

        Manual = 1
    }
}
