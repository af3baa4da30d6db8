namespace QuareVel.AdoNetCore.Contracts.Services.DatabaseUpdate;

/// <summary>
/// Builds the SQL that brings a database up to the schema the data store describes.
/// </summary>
public interface IProvideDatabaseUpdateScriptGenerationService
{
    string GetUpdateScript(Guid dataStoreId);

    string GetTableUpdateScript(Guid dataStoreId, string dbTableName);
}
