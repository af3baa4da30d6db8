using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Extensions
{
    /// <summary>
    /// Extension methods for <see cref="ITestInformation"/>.
    /// </summary>
    [PublicAPI]
    public static class TestInformationExtensions
    {
        /// <summary>
        /// Determines whether the right side or both sides have been selected.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns><c>true</c> if the right side or both side have been selected; otherwise <c>false</c>.</returns>
        public static bool IsRightSideOrBothSides([QuareVel.Infrastructure.Annotations.NotNull] this ITestInformation testInformation)
        {
            // A null Ear returns false, but a null testInformation is not caught here and reaches
            // the Ear access below.
            if (testInformation != null)
            {
                if (!testInformation.Ear.HasValue)
                {
                    return false;
                }
            }

            // Both contralateral on and off states count as covering the right side, together with
            // right, right contralateral and both.
            switch (testInformation.Ear.Value)
            {
                case DeviceEarCode.RightLoudspeaker:
                case DeviceEarCode.BothEars:
                case DeviceEarCode.RightEar:
                case DeviceEarCode.BothLoudspeakers:
                case DeviceEarCode.BothEarsObsolete:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the left side or both sides have been selected.
        /// </summary>
        /// <param name="testInformation">The test information.</param>
        /// <returns><c>true</c> if the left side or both side have been selected; otherwise <c>false</c>.</returns>
        public static bool IsLeftSideOrBothSides([QuareVel.Infrastructure.Annotations.NotNull] this ITestInformation testInformation)
        {
            // A null Ear returns false; a null testInformation is not handled before Ear is read
            // below.
            if (testInformation != null)
            {
                if (!testInformation.Ear.HasValue)
                {
                    return false;
                }
            }

            // Both contralateral on and off states count as covering the left side, together with
            // left, left contralateral and both.
            switch (testInformation.Ear.Value)
            {
                case DeviceEarCode.LeftLoudspeaker:
                case DeviceEarCode.LeftEar:
                case DeviceEarCode.BothEars:
                case DeviceEarCode.BothLoudspeakers:
                case DeviceEarCode.BothEarsObsolete:
                    return true;
            }

            return false;
        }
    }
}
