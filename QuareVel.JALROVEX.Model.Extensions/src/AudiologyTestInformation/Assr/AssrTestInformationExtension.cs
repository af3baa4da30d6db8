using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;

using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Assr
{
   /// <summary>
   /// Asr test information extensions
   /// </summary>
   public static class AssrTestInformationExtension
   {
      /// <summary>
      /// A threshold equal to this value marks a frequency as untested, and no point is created for
      /// it.
      /// </summary>
      private const int AssrUntestedFrequencyValue = 4369;

      /// <summary>
      /// Get ASSR setting from the test information.
      /// </summary>
      /// <param name="assrTestInformation">
      /// The ASSR test information.
      /// </param>
      /// <param name="convertFlashToPcDataValueService">
      /// The data converter used to convert the raw data to the value.
      /// </param>
      /// <returns>
      /// Returns the parsed ASSR settings.
      /// </returns>
      public static AssrSetting GetAssrSetting(this AssrTestInformation assrTestInformation, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
      {
         // A null or too-short settings array gives null here instead of making Load throw.
         if (assrTestInformation?.Settings != null && assrTestInformation.Settings.Length >= 42)
         {
            return AssrSettingExtension.Load(assrTestInformation.Settings, assrTestInformation.FirmwareVersion, convertFlashToPcDataValueService);
         }

         return null;
      }

      /// <summary>
      /// Get ASSR point list from the test information.
      /// </summary>
      /// <param name="assrTestInformation">
      /// The ASSR test information.
      /// </param>
      /// <param name="flashDataConverter">
      /// The data converter used to convert the raw data to the value.
      /// </param>
      /// <returns>
      /// The ASSR point list.
      /// </returns>
      public static IEnumerable<AssrPoint> GetAssrPointList(this AssrTestInformation assrTestInformation, IConvertFlashToPcDataValueService flashDataConverter)
      {
         // A missing firmware version counts as revision 0, which GetAssrPoint treats as the
         // oldest, 16-byte layout.
         int firmwareRevision = 0;
         if (assrTestInformation != null && assrTestInformation.FirmwareVersion.HasValue)
         {
            firmwareRevision = assrTestInformation.FirmwareVersion.Value;
         }

         return GetAssrPoints(assrTestInformation?.AssrPoints, firmwareRevision, flashDataConverter);
      }

      /// <summary>
      /// Check if the ASSR test information is a manual adaptive test.
      /// </summary>
      /// <param name="assrTestInformation">
      /// The assr test information.
      /// </param>
      /// <returns>
      /// Is a manual adaptive test.
      /// </returns>
      public static bool CheckIsAssrAdaptiveTest(this AssrTestInformation assrTestInformation)
      {
         // A test counts as adaptive only when it has threshold frequencies and at least one ear
         // has threshold values.
         if (assrTestInformation != null && assrTestInformation.ThresholdFrequenciesList?.Any() == true)
         {
            if (assrTestInformation.ThresholdValuesLeftEarList?.Any() == true || assrTestInformation.ThresholdValuesRightEarList?.Any() == true)
            {
               return true;
            }
         }

         return false;
      }

      /// <summary>
      /// Get ASSR threshold frequency point list from the test information.
      /// </summary>
      /// <param name="assrTestInformation">
      /// The ASSR test information.
      /// </param>
      /// <param name="convertFlashToPcDataValueService">
      /// The data converter used to convert the raw data to the value.
      /// </param>
      /// <returns>
      /// The ASSR point list.
      /// </returns>
      public static List<AssrPoint> GetThresholdFrequencyPointList(this AssrTestInformation assrTestInformation, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
      {
         // Stays null when the test is not adaptive, so callers can tell "not adaptive" apart from
         // an empty result.
         List<AssrPoint> thresholdFrequencyPoints = null;

         if (assrTestInformation != null && CheckIsAssrAdaptiveTest(assrTestInformation))
         {
            thresholdFrequencyPoints = new List<AssrPoint>();
            var hasLeftEarValues = assrTestInformation.ThresholdValuesLeftEarList != null && assrTestInformation.ThresholdValuesLeftEarList.Any();
            var hasRightEarValues = assrTestInformation.ThresholdValuesRightEarList != null && assrTestInformation.ThresholdValuesRightEarList.Any();

            var listCount = assrTestInformation.ThresholdFrequenciesList?.Length ?? 0;
            for (int i = 0; i < listCount; i++)
            {
               // Indexes past the end of the frequency list are skipped; each ear only uses
               // indexes within its own values list.
               if (i >= (assrTestInformation.ThresholdFrequenciesList?.Length ?? 0))
               {
                  continue;
               }

               var frequency = assrTestInformation.ThresholdFrequenciesList?.ElementAt(i) ?? 0;
               if (hasLeftEarValues && i < assrTestInformation.ThresholdValuesLeftEarList.Length)
               {
                  var threshold = assrTestInformation.ThresholdValuesLeftEarList?.ElementAt(i) ?? 0;
                  ushort assrPointResult;
                  // The stored left-ear threshold type is used when it exists for this index;
                  // otherwise the result is worked out from the raw point list.
                  if (assrTestInformation.ThresholdTypesLeftEarList != null && assrTestInformation.ThresholdTypesLeftEarList.Any() && i < (assrTestInformation.ThresholdTypesLeftEarList?.Length ?? 0))
                  {
                     assrPointResult = assrTestInformation.ThresholdTypesLeftEarList[i];
                  }
                  else
                  {
                     // Without a stored type, a left-ear raw point at this frequency with result
                     // Limit turns the result into Passed.
                     assrPointResult = (ushort)AssrPointResult.Referred;
                     // Check in case the points list is there.
                     foreach (var assrPoint in GetAssrPointList(assrTestInformation, convertFlashToPcDataValueService) ?? Array.Empty<AssrPoint>())
                     {
                        if (assrPoint != null &&
                            assrPoint.EarCode == DeviceEarCode.LeftEar &&
                            assrPoint.Frequency == frequency &&
                            assrPoint.DeviceTestResult == AssrPointResult.Pass)
                        {
                           assrPointResult = (ushort)AssrPointResult.Pass;
                        }
                     }
                  }

                  if (threshold != AssrUntestedFrequencyValue)
                  {
                     thresholdFrequencyPoints.Add(new AssrPoint()
                     {
                        Frequency = frequency,
                        EarCode = DeviceEarCode.LeftEar,
                        Level = threshold,
                        DeviceTestResult = (AssrPointResult)assrPointResult
                     });
                  }
               }

               if (hasRightEarValues && i < assrTestInformation.ThresholdValuesRightEarList.Length)
               {
                  var threshold = assrTestInformation.ThresholdValuesRightEarList?.ElementAt(i) ?? 0;
                  ushort assrPointResult;
                  // Same rule as for the left ear, using the right-ear type list and the right-ear
                  // raw points.
                  if (assrTestInformation.ThresholdTypesRightEarList != null && assrTestInformation.ThresholdTypesRightEarList.Any() && i < (assrTestInformation.ThresholdTypesRightEarList?.Length ?? 0))
                  {
                     assrPointResult = assrTestInformation.ThresholdTypesRightEarList.ElementAt(i);
                  }
                  else
                  {
                     assrPointResult = (ushort)AssrPointResult.Referred;
                     // Check in case the points list is there.
                     foreach (var assrPoint in GetAssrPointList(assrTestInformation, convertFlashToPcDataValueService) ?? Array.Empty<AssrPoint>())
                     {
                        if (assrPoint != null &&
                            assrPoint.EarCode == DeviceEarCode.RightEar &&
                            assrPoint.Frequency == frequency &&
                            assrPoint.DeviceTestResult == AssrPointResult.Pass)
                        {
                           assrPointResult = (ushort)AssrPointResult.Pass;
                        }
                     }
                  }

                  if (threshold != AssrUntestedFrequencyValue)
                  {
                     thresholdFrequencyPoints.Add(new AssrPoint()
                     {
                        Frequency = assrTestInformation.ThresholdFrequenciesList?.ElementAt(i) ?? 0,
                        EarCode = DeviceEarCode.RightEar,
                        Level = threshold,
                        DeviceTestResult = (AssrPointResult)assrPointResult
                     });
                  }
               }
            }
         }

         return thresholdFrequencyPoints;
      }

      /// <summary>
      /// Get ASSR point list from the test information.
      /// </summary>
      /// <param name="assrPointsRawData">
      /// The ASSR point raw data.
      /// </param>
      /// <param name="firmwareRevision">
      /// The firmware revision.
      /// </param>
      /// <param name="flashDataConverter">
      /// The data converter used to convert the raw data to the value.
      /// </param>
      /// <returns>
      /// The ASSR point list.
      /// </returns>
      private static List<AssrPoint> GetAssrPoints(List<byte[]> assrPointsRawData, int firmwareRevision, IConvertFlashToPcDataValueService flashDataConverter)
      {
         var points = new List<AssrPoint>();

         var assrPointsRawDataArray = assrPointsRawData?.ToArray() ?? Array.Empty<byte[]>();

         foreach (var singleTestPoints in assrPointsRawDataArray)
         {
            // The inner loop runs once while fewer than 145 records are present, and each record
            // is parsed as a single point.
            var sizeOf = Math.Floor(((decimal)assrPointsRawDataArray.Length) / Convert.ToDecimal(144));
            for (var ii = 0; ii <= sizeOf; ii += 144)
            {
               var point = GetAssrPoint(singleTestPoints, firmwareRevision, flashDataConverter);
               if (point != null)
               {
                  points.Add(point);
               }
            }
         }

         return points;
      }

      /// <summary>
      /// Get ASSR point from the test information.
      /// </summary>
      /// <param name="assrPointRawData">
      /// The ASSR point raw data.
      /// </param>
      /// <param name="firmwareRevision">
      /// The firmware revision.
      /// </param>
      /// <param name="flashDataConverter">
      /// The data converter used to convert the raw data to the value.
      /// </param>
      /// <returns>
      /// The ASSR point.
      /// </returns>
      private static AssrPoint GetAssrPoint(byte[] assrPointRawData, int firmwareRevision, IConvertFlashToPcDataValueService flashDataConverter)
      {
         // The firmware revision picks the record layout. Below 4631 the header is 16 bytes, from
         // 4631 to 4694 it is 22 bytes, and from 4695 on it is 24 bytes.
         var newFormat = firmwareRevision < 4631;
         var versionInfoMapping = firmwareRevision >= 4631 && firmwareRevision < 4695;
         var versionInfoStartingWith95Mapping = firmwareRevision >= 4695;

         var offset = 24;
         if (newFormat)
         {
            offset = 16;
         }
         else if (versionInfoMapping)
         {
            offset = 22;
         }

         var point = new AssrPoint();
         // Header fields are read only when the record holds the whole header; otherwise the point
         // keeps its default values.
         if (assrPointRawData != null && assrPointRawData.Length >= offset)
         {
            // start classic part
            point.EarCode = (DeviceEarCode)flashDataConverter.ToUInt16(assrPointRawData, 0);
            point.Frequency = flashDataConverter.ToUInt16(assrPointRawData, 2);
            point.Level = flashDataConverter.ToUInt16(assrPointRawData, 4);
            point.DeviceTestResult = (AssrPointResult)flashDataConverter.ToUInt16(assrPointRawData, 6);
            point.Fmod = flashDataConverter.ToUInt16(assrPointRawData, 8);
            point.Artefact = flashDataConverter.ToUInt16(assrPointRawData, 10);
            point.Impedance0End = flashDataConverter.ToUInt16(assrPointRawData, 12);
            point.Impedance1End = flashDataConverter.ToUInt16(assrPointRawData, 14);
            // end classic part

            if (versionInfoMapping || versionInfoStartingWith95Mapping)
            {
               // start V1.2 until V1.4 part
               point.SignalAmplitude = flashDataConverter.ToUInt16(assrPointRawData, 16);
               // Revisions 4631 and later add signal amplitude, noise amplitude and finish time at
               // offsets 16 to 21.
               point.NoiseAmplitude = flashDataConverter.ToUInt16(assrPointRawData, 18);
               point.FinishedAt = flashDataConverter.ToUInt16(assrPointRawData, 20);
               // end V1.2 until V1.4 part
            }

            // Only revisions 4695 and later carry the 40 Hz four-frequency flag at offset 22.
            if (versionInfoStartingWith95Mapping)
            {
               // start V1.5 part
               point.IsAssr40HzWith4Frequencies = flashDataConverter.ToUInt16(assrPointRawData, 22);
               // end V1.5 part
            }
         }

         // start 3rd part / critical curve part
         if (assrPointRawData != null && assrPointRawData.Length > offset)
         {
            // Every byte after the header is the critical curve. For example, a 144-byte record
            // with a 24-byte header gives 120 curve bytes.
            var numberOfBytes = assrPointRawData.Length - offset;
            var criticalCurve = new byte[numberOfBytes];
            Array.Copy(assrPointRawData, offset, criticalCurve, 0, numberOfBytes);

            point.CriticalCurve = flashDataConverter.ToUInt8Array(criticalCurve, numberOfBytes);
         }
         // end 3rd part

         return point;
      }
   }
}
