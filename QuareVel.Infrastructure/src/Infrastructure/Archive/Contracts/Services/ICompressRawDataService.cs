/*
 * Contract that compresses a byte array and returns the compressed bytes.
 */
namespace QuareVel.Infrastructure.Archive.Contracts.Services {

    public interface ICompressRawDataService
    {
        byte[] Compress(byte[] rawData);
    }
}
