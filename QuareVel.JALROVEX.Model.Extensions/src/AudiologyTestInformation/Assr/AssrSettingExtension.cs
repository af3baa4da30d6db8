using QuareVel.JALROVEX.Kernel.Contracts.Services.ValueConverter;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Assr;

using System;
using System.Linq;
using System.Text;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Assr
{
   /// <summary>
   /// Asr setting extensions
   /// </summary>
   public static class AssrSettingExtension
   {
      /// <summary>
      /// Load ASSR setting from byte array
      /// </summary>
      /// <param name="rawData">
      /// The byte array that contains the setting.
      /// </param>
      /// <param name="firmwareRevision">
      /// The firmware revision of the device that loaded the setting.
      /// </param>
      /// <param name="convertFlashToPcDataValueService">
      /// The service implementation instance that uses during run time.
      /// </param>
      /// <returns>
      /// Returns if success the ASSR setting, otherwise null.
      /// </returns>
      /// <exception cref="ArgumentNullException">
      /// Thrown if convertFlashToPcDataValueService instance is null or the passed array doesn't contain enough bytes for a ASSR setting.
      /// </exception>
      public static AssrSetting Load(byte[] rawData, int? firmwareRevision, IConvertFlashToPcDataValueService convertFlashToPcDataValueService)
      {
         if (convertFlashToPcDataValueService == null)
         {
            throw new ArgumentNullException(nameof(convertFlashToPcDataValueService));
         }

         // 42 bytes is the full layout read below: fixed fields at offsets 0 to 19, then 22 name
         // bytes at offsets 20 to 41.
         if (rawData == null || rawData.Length < 42)
         {
            throw new ArgumentNullException(nameof(firmwareRevision), "firmwareRevision is either null or < 42");
         }

         var result = new AssrSetting
         {
            Version = convertFlashToPcDataValueService.ToUInt8(rawData, 0),
            CriterionAndRate = convertFlashToPcDataValueService.ToUInt8(rawData, 1),
            Band = convertFlashToPcDataValueService.ToUInt8(rawData, 1),
            FrequencyFlag = convertFlashToPcDataValueService.ToUInt16(rawData, 2),
            LevelFlag = convertFlashToPcDataValueService.ToUInt32(rawData, 4),
            Timeout = convertFlashToPcDataValueService.ToUInt16(rawData, 8),
            StartLevel = convertFlashToPcDataValueService.ToUInt16(rawData, 10),
            MinimumLevel = convertFlashToPcDataValueService.ToUInt16(rawData, 12),
            MaximumLevel = convertFlashToPcDataValueService.ToUInt16(rawData, 14),
         };

         // From revision 6090 the two bytes at offset 16 hold two separate 8-bit values; older
         // revisions store one 16-bit adaptive mode there and have no minimum noise.
         if (firmwareRevision >= 6090)
         {
            result.AdaptiveMode = convertFlashToPcDataValueService.ToUInt8(rawData, 16);
            result.MinimumNoise = convertFlashToPcDataValueService.ToUInt8(rawData, 17);
         }
         else
         {
            result.AdaptiveMode = convertFlashToPcDataValueService.ToUInt16(rawData, 16);
            result.MinimumNoise = default(ushort?);
         }
         result.N40Hz4Freqs = convertFlashToPcDataValueService.ToUInt16(rawData, 18);

         // The name takes the 22 bytes from offset 20 and is decoded as UTF-16, which gives up to
         // 11 characters.
         var tempNameByteArray = rawData.Skip(20).Take(22).ToArray();
         result.Name = convertFlashToPcDataValueService.ToString(tempNameByteArray, Encoding.Unicode);

         return result;
      }
   }
}
