/*
 * Turns a BASD test record into a BasdResult of display strings, with "--" for anything missing.
 * Enum fields go through EnumFormatter, while numbers that need units go through the caller's
 * formatUnitFunc, which receives a value, a unit abbreviation and a third string. Only the Df, Dt,
 * Dl and DSam modes count as trial modes: they alone fill Frequency, Trials and Reversals, and
 * they decide how Result is built.
 */
using System;
using QuareVel.AudiologyTestManagement.Model.Basd;
using QuareVel.Infrastructure.Formatters;

namespace QuareVel.AudiologyTestManagement.Extensions.Basd
{
    public static class BasdTestInformationExtensions
    {
        public static BasdResult PrepareResult(this BasdTestInformation testInformation, Func<object, string, string, string> formatUnitFunc)
        {
            BasdResult basdResult = new BasdResult();
            LippTestMode? testMode = testInformation.TestMode;

            basdResult.TestMode = EnumFormatter.Format(testMode) ?? "--";
            LippPresentationMode? presentationMode = testInformation.PresentationMode;

            basdResult.Presentation = EnumFormatter.Format(presentationMode) ?? "--";
            int? testLevel = testInformation.TestLevel;

            basdResult.Level = formatUnitFunc.Invoke(testLevel, ModelExtensionResources.Common_db, "--");

            // The unit switch below has a case for each of these four modes, so the trial branch
            // always picks a unit.
            bool withTrials = testMode == LippTestMode.Df
                || testMode == LippTestMode.Dt
                || testMode == LippTestMode.Dl
                || testMode == LippTestMode.DSam;

            int? trials = testInformation.Trials;

            if (withTrials)
            {
                int? testFrequency = testInformation.TestFrequency;

                basdResult.Frequency = formatUnitFunc.Invoke(testFrequency, ModelExtensionResources.Common_Abrevation_Hertz, "--");
                basdResult.Trials = trials == null ? "--" : System.Convert.ToString(trials);

                int? reversals = testInformation.Reversals;
                // A null or zero count leaves Reversals unset, because a lifted comparison with
                // null is false.
                if (reversals > 0)
                {
                    basdResult.Reversals = System.Convert.ToString(reversals);
                }
            }

            double? threshold = testInformation.Threshold;
            string resultValue;
            // Null, or any value at or below -1000, shows as "--" instead of a number.
            if (threshold == null || threshold <= -1000)
            {
                resultValue = "--";
            }
            else if (!withTrials)
            {
                // Non-trial modes truncate the threshold to an int and put it, with the trial
                // count, into a resource format string; for example 42.9 becomes 42.
                resultValue = string.Format(ModelExtensionResources.BasdTestInformation_TrialResult, (int)threshold.Value, trials);
            }
            else
            {
                string unitAbrevation = null;
                switch (testMode)
                {
                    case LippTestMode.Dt:
                        unitAbrevation = ModelExtensionResources.Common_millisec;
                        break;
                    case LippTestMode.Dl:
                        unitAbrevation = ModelExtensionResources.Common_db;
                        break;
                    case LippTestMode.DSam:
                    case LippTestMode.Df:
                        unitAbrevation = ModelExtensionResources.Common_Abrevation_Hertz;
                        break;
                }

                // One decimal in the current culture, so 12.345 becomes "12.3". It is passed as a
                // string, with null as the third argument.
                string thresholdValue = $"{threshold:F1}";
                resultValue = formatUnitFunc.Invoke(thresholdValue, unitAbrevation, null);
            }

            basdResult.Result = resultValue;
            return basdResult;
        }
    }
}
