using QuareVel.AudiologyTestManagement.Contracts.Services.TestDetails;

namespace QuareVel.Algo3i.Services;

public partial class Algo3ITestDetailResultTextProviderService : IProvideTestDetailResultTextService
{
}
