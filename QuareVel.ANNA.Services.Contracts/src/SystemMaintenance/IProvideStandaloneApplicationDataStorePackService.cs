using QuareVel.ANNA.Dto.SystemMaintenance;

namespace QuareVel.ANNA.Services.Contracts.SystemMaintenance;

/// <summary>
/// Packs the data stores of a standalone installation.
/// </summary>
public interface IProvideStandaloneApplicationDataStorePackService
{
    DataStorePackResult TryPack();
}
