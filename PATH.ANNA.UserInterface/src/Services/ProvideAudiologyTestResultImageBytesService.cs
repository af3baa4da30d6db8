/*
 * Picks an icon from IconResources for an audiology test result and encodes it as PNG bytes.
 */
using System.Drawing.Imaging;
using IO = System.IO;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.ANNA.UserInterface.Resources;
using QuareVel.AudiologyTestManagement.Contracts.Services.AudiologyTest;

namespace QuareVel.ANNA.UserInterface.Services
{
    /// <summary>
    /// Maps a test result to a PNG-encoded icon.
    /// </summary>
    public class ProvideAudiologyTestResultImageBytesService : IProvideAudiologyTestResultImageBytesService
    {
        public byte[] Get(AudiologyTestResult? result)
        {
            // Null and any value not listed fall to the discard arm, so they get the same icon as
            // AudiologyTestResult.Incomplete.
            var image = result switch
            {
                AudiologyTestResult.Pass                       => IconResources.Test_ClearResponse,
                AudiologyTestResult.Refer                      => IconResources.Test_NoClearResponse,
                AudiologyTestResult.Incomplete                 => IconResources.Test_Incomplete,
                AudiologyTestResult.Diagnostic                 => IconResources.Test_Diagnosis,
                _                                              => IconResources.Test_Incomplete
            };

            // A missing resource image yields null, not an empty array.
            if (image == null)
            {
                return null;
            }

            using var memoryStream = new IO.MemoryStream();

            // The image is encoded as PNG whatever format the resource holds.
            image.Save(memoryStream, ImageFormat.Png);

            return memoryStream.ToArray();
        }
    }
}
