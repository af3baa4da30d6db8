using QuareVel.JALROVEX.Model.AudiologyTestInformation.Basd;
using QuareVel.JALROVEX.Model.Extensions.Extensions;
using QuareVel.Extensions.Contracts.Services;

using System;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Basd
{
   /// <summary>
   /// Extensions for <see cref="BasdTestInformation"/>.
   /// </summary>
   public static class BasdTestInformationExtensions
   {
      /// <summary>
      /// Parse the test information to the BasdResult, so it can be used in the manual view layer.
      /// </summary>
      /// <param name="testInformation">
      /// The BASD test information.
      /// </param>
      /// <param name="enumFormatterService">
      /// The enum formatter service.
      /// </param>
      /// <param name="formatUnitFunc">
      /// The format function of the AS-Suite resource service.
      /// </param>
      /// <returns>
      /// Returns the beautified presentation of the test information.
      /// </returns>
      public static BasdResult PrepareResult(this BasdTestInformation testInformation, IProvideEnumFormatterService enumFormatterService, Func<object, string, string, string> formatUnitFunc)
      {
         if (testInformation == null)
         {
            return null;
         }

         var result = new BasdResult();

         var testMode = testInformation.TestMode;
         // Format may return null for an unknown enum value, and "--" keeps the display field
         // filled.
         result.TestMode = enumFormatterService.Format(testMode) ?? "--";

         var presentationMode = testInformation.PresentationMode;
         result.Presentation = enumFormatterService.Format(presentationMode) ?? "--";

         var level = testInformation.TestLevel;
         result.Level = formatUnitFunc(level, AsagModelExtensionResources.Common_db, "--");

         // Only these four modes count as tone tests; only they get frequency, trials and
         // reversals, and a unit-formatted result.
         var isToneTestMode = testMode is LippTestMode.Dt or LippTestMode.Dl or LippTestMode.Df or LippTestMode.DSam;
         var trials = testInformation.Trials;
         if (isToneTestMode)
         {
            var frequency = testInformation.TestFrequency;
            result.Frequency = formatUnitFunc(frequency, AsagModelExtensionResources.Common_Abrevation_Hertz, "--");
            result.Trials = !trials.HasValue ? "--" : Convert.ToString(trials);
            // Reversals stays unset unless the count is positive, so a zero count shows nothing.
            if (testInformation.Reversals > 0)
            {
               result.Reversals = Convert.ToString(testInformation.Reversals);
            }
         }

         var threshold = testInformation.Threshold;
         // A missing threshold or one at or below -1000 shows as "--". Other modes show threshold
         // and trials through the trial-result resource, while tone modes format the threshold
         // with one decimal and a unit picked by mode.
         var testResult = threshold is null or <= -1000 ?
            "--" :
            !isToneTestMode ?
               string.Format(AsagModelExtensionResources.BasdTestInformation_TrialResult ?? $"{threshold}/{trials}", (int)threshold.Value, trials) :
               formatUnitFunc($"{threshold:F1}", testMode switch
               {
                  LippTestMode.Dt => AsagModelExtensionResources.Common_millisec,
                  LippTestMode.Dl => AsagModelExtensionResources.Common_db,
                  LippTestMode.Df or LippTestMode.DSam => AsagModelExtensionResources.Common_Abrevation_Hertz,
                  _ => null,
               }, null);
         result.Result = testResult;

         return result;
      }
   }
}
