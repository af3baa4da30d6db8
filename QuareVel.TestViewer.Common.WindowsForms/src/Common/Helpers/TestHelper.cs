/*
 * Turns raw test-information numbers into side decisions and display text for a test viewer. The
 * side checks map an ear code to right or left for two test models. The ABR helpers format
 * stimulus type, polarity and option flags through an injected enum formatter service, test single
 * option bits, and turn the inter-stimulus interval into a rate string.
 */
namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers;

using System;
using System.Text;
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using Extensions.Contracts.Services;

public static class TestHelper
{
    public static bool IsRightSide(IJalrovexTestInformation? testInformation)
    {
        if (testInformation == null || testInformation.Ear == null) return false;

        // Codes for both ears or both loudspeakers, including the obsolete both-ears code, count
        // as right here and as left in IsLeftSide, so one binaural test is reported on both sides.
        var result = testInformation.Ear switch
        {
            DeviceEarCode.RightEar or
                DeviceEarCode.RightLoudspeaker or
                DeviceEarCode.BothEars or
                DeviceEarCode.BothLoudspeakers or
                DeviceEarCode.BothEarsObsolete => true,
            _ => false
        };
        return result;
    }

    public static bool IsLeftSide(IJalrovexTestInformation? testInformation)
    {
        if (testInformation == null || testInformation.Ear == null) return false;

        var result = testInformation.Ear switch
        {
            DeviceEarCode.LeftEar or
                DeviceEarCode.LeftLoudspeaker or
                DeviceEarCode.BothEars or
                DeviceEarCode.BothLoudspeakers or
                DeviceEarCode.BothEarsObsolete => true,
            _ => false
        };
        return result;
    }

    /// <summary>
    /// The same sides for a test of the program's model, whose ear codes carry the same values.
    /// </summary>
    public static bool IsRightSide(QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation? testInformation) =>
        (DeviceEarCode?)(int?)testInformation?.Ear is DeviceEarCode.RightEar or DeviceEarCode.RightLoudspeaker or
            DeviceEarCode.BothEars or DeviceEarCode.BothLoudspeakers or DeviceEarCode.BothEarsObsolete;

    /// <summary>
    /// Casting the ear through int? keeps a null test or null ear as a null code, which matches no
    /// pattern, so the result is false as in the other overloads.
    /// </summary>
    public static bool IsLeftSide(QuareVel.AudiologyTestManagement.Contracts.Model.ITestInformation? testInformation) =>
        (DeviceEarCode?)(int?)testInformation?.Ear is DeviceEarCode.LeftEar or DeviceEarCode.LeftLoudspeaker or
            DeviceEarCode.BothEars or DeviceEarCode.BothLoudspeakers or DeviceEarCode.BothEarsObsolete;

    public static string GetStimulusTypeName(this int? stimulusType, IProvideEnumFormatterService enumFormatterService)
    {
        // Only a type of 0 is cut short as empty text; null still goes to the formatter.
        if (stimulusType == 0)
            return string.Empty;

        var result = enumFormatterService.Format<AbrStimulusType>(stimulusType);

        return result;
    }

    public static string GetStimulusPolarityName(this int? stimulusPolarity, IProvideEnumFormatterService enumFormatterService)
    {
        var result = enumFormatterService.Format<AbrStimulusPolarity>(stimulusPolarity);

        return result;
    }

    public static string GetAbrOptionName(int? rawAbrOption, IProvideStringBuilderExtensionsService stringBuilderService, IProvideEnumFormatterService enumFormatterService)
    {
        try

        {
            var abrOption = (AbrOptions)(rawAbrOption ?? 0);
            var result = new StringBuilder();
            // Each member whose bits are all set in the value is formatted and joined with ", ",
            // in the order Enum.GetValues returns them; a member equal to 0 passes HasFlag for any
            // value.
            foreach (AbrOptions value in Enum.GetValues(typeof(AbrOptions)))
            {
                if (abrOption.HasFlag(value))
                {
                    stringBuilderService.AppendWithSeparator(result, ", ", enumFormatterService.Format(value));
                }
            }

            return result.ToString();
        }
        catch (InvalidCastException)
        {
            // Ignored
        }

        // Reached only when the try block throws an InvalidCastException.
        return string.Empty;
    }

    /// <summary>
    /// Null means no option can be enabled. Otherwise true only when every bit of the option is
    /// set.
    /// </summary>
    /// <summary>
    /// The same check for the option flags of the program's model.
    /// </summary>
    public static bool IsAbrOptionEnabled(int? abrOption, QuareVel.AudiologyTestManagement.Model.Abr.AbrOptions option) =>
        abrOption.HasValue && ((QuareVel.AudiologyTestManagement.Model.Abr.AbrOptions)abrOption.Value).HasFlag(option);

    /// <summary>
    /// An option of 0 is reported enabled for any non-null value, since HasFlag with 0 is always
    /// true.
    /// </summary>
    public static bool IsAbrOptionEnabled(int? abrOption, AbrOptions option)
    {
        if (!abrOption.HasValue)
            return false;

        var options = (AbrOptions)abrOption.Value;
        {
            var result = options.HasFlag(option);

            return result;
        }
    }


    public static string GetInterStimulusIntervall(int? interStimulusInterval)
    {
        if (interStimulusInterval == null || interStimulusInterval == 0)
            return string.Empty;

        // The interval is divided into 16000 with integer division, e.g. 400 gives "40 Hz" and 3
        // gives "5333 Hz"; the zero check above keeps this from dividing by zero.
        return string.Format("{0} Hz", 16000 / interStimulusInterval);
    }
}
