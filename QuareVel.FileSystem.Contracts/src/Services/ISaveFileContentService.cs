namespace QuareVel.FileSystem.Contracts.Services;

public interface ISaveFileContentService
{
    /// <summary>
    /// Writes the content to the file, replacing an existing one.
    /// </summary>
    void Save(string fileName, byte[] content);
}
