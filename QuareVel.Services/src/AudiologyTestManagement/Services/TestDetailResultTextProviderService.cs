/*
 * Supplies localized display text for a detailed test result at two levels: a common name that is
 * Pass, Refer or Incomplete, and a detail name. It also combines the two into one label. In the
 * combined label, the detail name appears in parentheses after the common name only when the two
 * localized texts differ.
 */
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Extensions;
using System.Text;

namespace QuareVel.AudiologyTestManagement.Services
{
    public class TestDetailResultTextProviderService : IProvideTestResultTextService
    {
        /// <summary>
        /// Null, and every detail other than Pass and Referred, falls through to the Incomplete
        /// text. This matches how TestDetailResultConverterService collapses results.
        /// </summary>
        public string GetCommonTestResultName(AudiologyTestResultDetail? testDetailResult)
        {
            if (testDetailResult != null)
            {
                switch (testDetailResult)
                {
                    case AudiologyTestResultDetail.Pass:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Pass;

                    case AudiologyTestResultDetail.Referred:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Refer;
                }
            }
            return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResult__Incomplete;
        }

        /// <summary>
        /// Null, and any value without its own case, falls back to the Unclear text, which is the
        /// same text the Unclear case returns.
        /// </summary>
        public string GetDetailTestResultName(AudiologyTestResultDetail? testDetailResult)
        {
            if (testDetailResult != null)
            {
                switch (testDetailResult)
                {
                    case AudiologyTestResultDetail.Pass:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Pass;

                    case AudiologyTestResultDetail.Referred:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Referred;

                    case AudiologyTestResultDetail.ProbeError:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ProbeError;

                    case AudiologyTestResultDetail.Abort:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Abort;

                    case AudiologyTestResultDetail.CalibrationAbort:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationAbort;

                    case AudiologyTestResultDetail.CalibrationError:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationError;

                    case AudiologyTestResultDetail.CalibrationTimeout:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationTimeout;

                    case AudiologyTestResultDetail.ElectrodeLoose:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__ElectrodeLoose;

                    case AudiologyTestResultDetail.CalibrationLeaky:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationLeaky;

                    case AudiologyTestResultDetail.CalibrationNoisy:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__CalibrationNoisy;

                    case AudiologyTestResultDetail.Unclear:
                        return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear;
                }
            }
            return ModelResources.QuareVel__AudiologyTestManagement__Model__AudiologyTestResultDetail__Unclear;
        }

        /// <summary>
        /// Both names come from the methods above, so their fallbacks apply. Null input yields the
        /// Incomplete text, followed by the Unclear text in parentheses whenever the two strings
        /// differ.
        /// </summary>
        public string GetCommonAndDetailTestResult(AudiologyTestResultDetail? testResult)
        {
            var commonTestResultName = GetCommonTestResultName(testResult);
            var detailTestResultName = GetDetailTestResultName(testResult);

            StringBuilder testResultTextStringBuilder = new StringBuilder();
            // Whitespace-only common text is left out of the label.
            if (!string.IsNullOrWhiteSpace(commonTestResultName))
            {
                testResultTextStringBuilder.Append(commonTestResultName);
            }

            // The comparison is ordinal, so texts that differ only in case both appear. Example:
            // common "Incomplete" and detail "Abort" give "Incomplete, (Abort)", while identical
            // texts give just the common text.
            if (!string.IsNullOrEmpty(detailTestResultName) && (string.CompareOrdinal(commonTestResultName, detailTestResultName) != 0))
            {
                string detailResultDescriptor = $"({detailTestResultName})";
                if (!string.IsNullOrWhiteSpace(commonTestResultName))
                {
                    testResultTextStringBuilder.Append(", ").Append(detailResultDescriptor);
                }
                else
                {
                    // Reached only when the common text is blank, producing "(detail)" with no
                    // leading separator.
                    testResultTextStringBuilder.Append(detailResultDescriptor);
                }
            }
            return testResultTextStringBuilder.ToString();
        }
    }
}
