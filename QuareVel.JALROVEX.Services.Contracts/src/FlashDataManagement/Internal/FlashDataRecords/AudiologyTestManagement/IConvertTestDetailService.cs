namespace QuareVel.JALROVEX.Services.Contracts.FlashDataManagement.Internal.FlashDataRecords.AudiologyTestManagement;

using QuareVel.AudiologyTestManagement.Model;
using QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement;

/// <summary>
/// Provides an interface converting between ASAG dto's and the common protocol exchange contract.
/// </summary>
public interface IConvertTestDetailService
{
    /// <summary>
    /// Converts from ASAG dto's to the common protocol exchange contract.
    /// </summary>
    /// <param name="deviceTests">The device test detail records.</param>
    IEnumerable<AudiologyTestInformation> Convert(IEnumerable<TestDetailFlashRecord> deviceTests);

    /// <summary>
    /// Converts from common protocol exchange contract to ASAG dto's.
    /// </summary>
    /// <param name="tests">The tests to convert.</param>
    IEnumerable<byte> Convert(IEnumerable<AudiologyTestInformation> tests);
}
