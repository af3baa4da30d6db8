/*
 * Contract returning the bytes loaded for a file name.
 */
namespace QuareVel.Infrastructure.FileSystem.Contracts {


    public interface ILoadFileContentService {
        byte[] Load(string fileName);
    }
}
