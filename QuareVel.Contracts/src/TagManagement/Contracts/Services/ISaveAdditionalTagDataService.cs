/*
 * Contract that saves a byte payload and file name against a tag id and a data-type Guid,
 * returning nothing.
 */
namespace QuareVel.TagManagement.Contracts.Services;

public interface ISaveAdditionalTagDataService
{
    void Save(Guid tagId, Guid additionalTagDataType, byte[] additionalData, string fileName);

    Task SaveAsync(Guid tagId, Guid additionalTagDataType, byte[] additionalData, string fileName, CancellationToken cancellationToken);
}
