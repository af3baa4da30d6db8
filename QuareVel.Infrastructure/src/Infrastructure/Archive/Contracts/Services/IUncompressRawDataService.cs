/*
 * Contract that uncompresses a byte array and returns the raw bytes.
 */
namespace QuareVel.Infrastructure.Archive.Contracts.Services {


    public interface IUncompressRawDataService
    {
        byte[] Uncompress(byte[] compressedData);
    }
}
