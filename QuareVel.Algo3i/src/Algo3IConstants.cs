/*
 * Shared protocol values for the Algo3i device: one-byte acknowledge and negative-acknowledge
 * replies, two record sizes and two test-method thresholds.
 */
namespace QuareVel.Algo3i
{
    public static class Algo3IConstants
    {
        public static byte[] AckSignal = { 0x06 };

        public static byte[] NackSignal = { 0x15 };
        
        public static int DeviceDataRecordSize = 1885;
        
        public static int DeviceRawDataRecordSize = 1889;
        
        public static int TestMethod40dBThreshold = 2621440;

        public static int TestMethod35dBThreshold = 2293760;
    }
}
