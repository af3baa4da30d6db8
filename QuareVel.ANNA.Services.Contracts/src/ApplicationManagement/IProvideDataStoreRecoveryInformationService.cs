namespace QuareVel.ANNA.Services.Contracts.ApplicationManagement;

public interface IProvideDataStoreRecoveryInformationService
{
    bool IsRecoveryRecommended { get; }

    /// <summary>
    /// Marks that the application is running; still set at the next start, it tells of an unclean end.
    /// </summary>
    bool IsApplicationRunning { get; set; }

    void RecommendRecovery();

    void CleanRecommendation();
}
