/*
 * Counts of patients and tests stored, as settable integers.
 */
namespace QuareVel.InstrumentManagement.Contracts.Model
{
    public interface IProvidePatientAndTestSummaryInformation
    {
        int NumberOfPatients { get; set; }
        int NumberOfTests { get; set; }
    }
}
