/*
 * Cable type codes, consecutive from 0xA701 to 0xA704.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr
{
    public enum AlgoCableType
    {
        PROBE_TYPE_A7I_ATA_LONG = 0xA701,
        PROBE_TYPE_A7I_ATA_SHORT = 0xA702,
        PROBE_TYPE_A7I_ABR_LONG = 0xA703,
        PROBE_TYPE_A7I_ABR_SHORT = 0xA704,
    }
}
