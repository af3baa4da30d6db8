namespace QuareVel.DataAccessLayer.Contracts.AudiologyTestManagement.Services.AudiologyTest
{
    /// <summary>
    /// Verifies whether any audiology test references an instrument.
    /// </summary>
    public interface IVerifyIsInstrumentReferencedInAudiologyTestDataAccessService
    {
        bool IsInstrumentReferencedInAnyTest(Guid instrumentId);
        Task<bool> IsInstrumentReferencedInAnyTestAsync(Guid instrumentId, CancellationToken cancellationToken);
    }
}
