/*
 * Loads AudiologyTestInformation three ways: by many sequence ids, by one patient id, or by one
 * test id, each with a cancellable async twin.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.Dto;

namespace QuareVel.PatientManagement.Contracts.Services.PatientAudiologyTest;

public interface ILoadPatientAudiologyTestService
{
    /// <summary>
    /// The batch lookup returns a DtoBusinessResultEntities wrapper, while the patient and test
    /// lookups return bare entities or collections.
    /// </summary>
    DtoBusinessResultEntities<AudiologyTestInformation> LoadBySequenceId(IEnumerable<Guid> sequenceIds);

    Task<DtoBusinessResultEntities<AudiologyTestInformation>> LoadBySequenceIdAsync(
        IEnumerable<Guid> sequenceIds,
        CancellationToken cancellationToken);

    IEnumerable<AudiologyTestInformation> LoadByPatientId(Guid patientId);

    Task<IEnumerable<AudiologyTestInformation>> LoadByPatientIdAsync(
        Guid patientId,
        CancellationToken cancellationToken);

    AudiologyTestInformation LoadByTestId(Guid testId);

    Task<AudiologyTestInformation> LoadByTestIdAsync(
        Guid testId,
        CancellationToken cancellationToken);
}
