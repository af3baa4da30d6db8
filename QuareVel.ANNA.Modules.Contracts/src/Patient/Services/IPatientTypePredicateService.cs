/*
 * Declares IPatientTypePredicateService, a contract that has no members at all.
 */
namespace QuareVel.ANNA.Modules.Contracts.Patient.Services;

public interface IPatientTypePredicateService
{
}
