namespace QuareVel.FileSystem.Contracts.Services;

public interface ILoadFileContentService
{
    /// <summary>
    /// Returns the whole file content as one byte array; empty if the file does not exist.
    /// </summary>
    byte[] Load(string fileName);
}
