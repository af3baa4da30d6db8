using JetBrains.Annotations;

using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.AudiologyTestManagement.Extensions
{
    /// <summary>
    ///     Extension methods for <see cref="TestInformationBase" />.
    /// </summary>
    [PublicAPI]
    public static class TestInformationBaseExtensions
    {
        /// <summary>Whether the leak check was successful.</summary>
        /// <param name="invalue">The leak check value reported by the device.</param>
        /// <returns><see langword="true" /> if the leak check was successful; otherwise, <see langword="false" />.</returns>
        public static bool GetLeakCheckStatus(this TestInformationBase testInformationBase, int? invalue)
        {
            // A missing value or missing firmware version is reported as success.
            if (!invalue.HasValue || !testInformationBase.FirmwareVersion.HasValue)
            {
                return true;
            }

            // The meaning of the value flips with firmware: above 8351 a nonzero value means
            // success, and at or below 8351 only zero means success.
            if (testInformationBase.FirmwareVersion > 8351)
            {
                return invalue != 0;
            }

            return invalue == 0;
        }
    }
}
