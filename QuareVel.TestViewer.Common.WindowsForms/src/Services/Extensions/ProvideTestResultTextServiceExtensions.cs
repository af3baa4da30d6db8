using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;

namespace QuareVel.TestViewer.Common.WindowsForms.Services.Extensions;

public static class ProvideTestResultTextServiceExtensions
{
    /// <summary>
    ///     Gets the test result image.
    /// </summary>
    /// <param name="provideTestDetailResultTextService">The provide test detail result text service.</param>
    /// <param name="testDetailResult">The test result details.</param>
    /// <returns>
    ///     A <see cref="Bitmap" /> that shows the test result.
    /// </returns>
    public static Bitmap GetTestResultImage(this IProvideTestDetailResultTextService provideTestDetailResultTextService, JalrovexTestResultDetail? testDetailResult)
    {
        // A null input fails to parse. resultDetail then keeps the enum's zero value and usually
        // falls through to the unknown-result image.
        _ = Enum.TryParse(testDetailResult.ToString(), out JalrovexTestResultDetail resultDetail);

        switch (resultDetail)
        {
            case JalrovexTestResultDetail.Pass:
                return TestViewerResources.PATH_TestPass;
            case JalrovexTestResultDetail.Referred:
                return TestViewerResources.PATH_TestRefer;
            // Every value other than Pass or Refer gets the unknown-result image.
            default:
                return TestViewerResources.PATH_TestUnknownResult;
        }
    }

    /// <summary>
    ///     The same image for a result detail of the program's model, whose pass and referred values carry the same names.
    /// </summary>
    public static Bitmap GetTestResultImage(this IProvideTestResultTextService provideTestResultTextService, AudiologyTestResultDetail? testDetailResult) => testDetailResult switch
    {
        AudiologyTestResultDetail.Pass => TestViewerResources.PATH_TestPass,
        AudiologyTestResultDetail.Referred => TestViewerResources.PATH_TestRefer,
        _ => TestViewerResources.PATH_TestUnknownResult
    };
}
