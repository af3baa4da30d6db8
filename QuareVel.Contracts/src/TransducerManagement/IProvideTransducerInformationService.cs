/*
 * Contract that derives transducer information, which may be null, from an ITestInformation.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;

namespace QuareVel.TransducerManagement;

public interface IProvideTransducerInformationService
{
    public string? Get(ITestInformation testInformation);
}
