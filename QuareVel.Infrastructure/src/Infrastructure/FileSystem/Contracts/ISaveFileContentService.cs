/*
 * Contract writing a byte array to a named file; fileName is NotNull.
 */
namespace QuareVel.Infrastructure.FileSystem.Contracts {
    using Infrastructure.Annotations;


    public interface ISaveFileContentService {
        void Save([NotNull] string fileName, byte[] content);
    }
}
