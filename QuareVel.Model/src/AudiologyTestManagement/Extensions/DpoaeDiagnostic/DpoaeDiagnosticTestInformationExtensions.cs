/*
 * Extension helpers for DPOAE diagnostic test records. One decodes the raw settings buffer into a
 * DpdiagEepromStruct. The others hand the record unchanged to the same-named methods of
 * DpoaeThresholdTestInformationExtensions, so both test types share one implementation of
 * single-level results and tested frequencies.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using QuareVel.AudiologyTestManagement.Extensions.DpoaeThreshold;
using QuareVel.AudiologyTestManagement.Model.DpoaeDiagnostic;

namespace QuareVel.AudiologyTestManagement.Extensions.DpoaeDiagnostic
{
    public static class DpoaeDiagnosticTestInformationExtensions
    {
        public static DpdiagEepromStruct GetSettingsParsed(this DpoaeDiagnosticTestInformation dpoaeDiagnosticTestInformation)
        {
            if (dpoaeDiagnosticTestInformation.DpdiagSettings != null)
            {
                // The buffer is pinned so the garbage collector cannot move it while Marshal reads
                // from its address. The struct is copied out before the handle is freed.
                var pinnedObject = GCHandle.Alloc(dpoaeDiagnosticTestInformation.DpdiagSettings, GCHandleType.Pinned);
                var settingParsed =
                    (DpdiagEepromStruct)Marshal.PtrToStructure(pinnedObject.AddrOfPinnedObject(), typeof(DpdiagEepromStruct));
                pinnedObject.Free();
                return settingParsed;
            }

            // Without settings the caller gets a default struct, not null.
            return new DpdiagEepromStruct();
        }

        public static Dictionary<int, List<DpSingleTestResult>> GetSingleLevelResults(this DpoaeDiagnosticTestInformation testDetail)
        {
            return DpoaeThresholdTestInformationExtensions.GetSingleLevelResults(testDetail);
        }

        public static int[] GetTestedFrequencies(this DpoaeDiagnosticTestInformation testDetail, Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary)
        {
            return DpoaeThresholdTestInformationExtensions.GetTestedFrequencies(testDetail, singleTestResultDictionary);
        }

        public static int[] GetTestedFrequencies(this DpoaeDiagnosticTestInformation testDetail)
        {
            return DpoaeThresholdTestInformationExtensions.GetTestedFrequencies(testDetail);
        }

        /// <summary>
        /// This method has no this parameter, so it is called as an ordinary static method rather
        /// than on an instance.
        /// </summary>
        public static List<DpSingleTestResult> GetDpSingleTestResultList(DpoaeDiagnosticTestInformation testDetail)
        {
            return DpoaeThresholdTestInformationExtensions.GetDpSingleTestResultList(testDetail);
        }


    }
}
