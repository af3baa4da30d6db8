using QuareVel.JALROVEX.Model.AudiologyTestInformation.DpoaeDiagnostic;

using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.DpoaeDiagnostic
{
   /// <summary>
   /// Extensions on the model DpoaeDiagnosticTestInformation.
   /// </summary>
   public static class DpoaeDiagnosticTestInformationExtensions
   {
      /// <summary>
      /// Get the 'StatusFunctionResultStructure' stored in 'DpdiagSettings' as 'DpdiagEepromStruct'.
      /// </summary>
      /// <param name="dpoaeDiagnosticTestInformation">
      /// The BERAv3 or VOCv3 testInformation model.
      /// </param>
      /// <returns>
      /// Returns the 'StatusFunctionResultStructure' stored in 'DpdiagSettings' as 'DpdiagEepromStruct'.
      /// </returns>
      public static DpdiagEepromStruct GetSettingsParsed(this DpoaeDiagnosticTestInformation dpoaeDiagnosticTestInformation)
      {
         // Stays the all-default struct when the settings are null or shorter than the marshalled
         // struct size, so callers never get null.
         DpdiagEepromStruct result = default;

         // The length check keeps PtrToStructure from reading past the end of the pinned byte
         // array.
         if (dpoaeDiagnosticTestInformation?.DpdiagSettings != null
             && dpoaeDiagnosticTestInformation.DpdiagSettings.Length >= Marshal.SizeOf(typeof(DpdiagEepromStruct)))
         {
            GCHandle handle = default;
            try
            {
               // Pinning stops the GC from moving the array while its raw address is being read.
               handle = GCHandle.Alloc(dpoaeDiagnosticTestInformation.DpdiagSettings, GCHandleType.Pinned);
               object wrapper = Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(DpdiagEepromStruct));
               if (wrapper is DpdiagEepromStruct parsedData)
               {
                  result = parsedData;
               }
            }
            finally
            {
               // Free runs on every path, including when PtrToStructure throws, so the pinned
               // handle is always released.
               handle.Free();
            }
         }

         return result;
      }

      /// <summary>
      /// Get DPOAE single test results in dictionary.
      /// </summary>
      /// <param name="testDetail">
      /// DPOAE diagnostic details.
      /// </param>
      /// <returns>
      /// DPOAE single test results in dictionary.
      /// The key of dictionary is the frequency that is fixed in the dictionary information.
      /// That is, the key cannot be changed by adding elements.
      /// </returns>
      public static Dictionary<int, List<DpSingleTestResult>> GetSingleLevelResults(this DpoaeDiagnosticTestInformation testDetail) =>
         DpoaeThreshold.DpoaeThresholdTestInformationExtensions.GetSingleLevelResults(testDetail);

      /// <summary>
      /// Gets dp measured frequency values as a array.
      /// </summary>
      /// <param name="testDetail">
      /// DPOAE diagnostic details.
      /// </param>
      /// <param name="singleTestResultDictionary">
      /// Get DPOAE single test results in dictionary.
      /// </param>
      /// <returns>
      /// Dp measured frequency value array.
      /// </returns>
      public static int[] GetTestedFrequencies(this DpoaeDiagnosticTestInformation testDetail, Dictionary<int, List<DpSingleTestResult>> singleTestResultDictionary) =>
         DpoaeThreshold.DpoaeThresholdTestInformationExtensions.GetTestedFrequencies(testDetail, singleTestResultDictionary);

      /// <summary>
      /// Gets dp measured frequency value array.
      /// </summary>
      /// <param name="testDetail">
      /// DPOAE diagnostic details.
      /// </param>
      /// <returns>
      /// Dp measured frequency values.
      /// </returns>
      public static int[] GetTestedFrequencies(this DpoaeDiagnosticTestInformation testDetail) =>
         DpoaeThreshold.DpoaeThresholdTestInformationExtensions.GetTestedFrequencies(testDetail);

      /// <summary>
      /// Gets list of 'DpSingleTestResult'.
      /// </summary>
      /// <param name="testDetail">
      /// DPOAE diagnostic details.
      /// </param>
      /// <returns>
      /// List of 'DpSingleTestResult'.
      /// </returns>
      public static List<DpSingleTestResult> GetDpSingleTestResultList(DpoaeDiagnosticTestInformation testDetail) =>
         DpoaeThreshold.DpoaeThresholdTestInformationExtensions.GetDpSingleTestResultList(testDetail);
   }
}
