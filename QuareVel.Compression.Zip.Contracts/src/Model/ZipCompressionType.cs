namespace QuareVel.Compression.Zip.Contracts.Model;

public enum ZipCompressionType
{
    NoCompression = 0,

    /// <summary>
    /// Kept only so older archives stay readable.
    /// </summary>
    PkZipClassic = 1, //DO NOT USE!!!, Use only for backward compatibility

    Aes128 = 2,

    Aes256 = 3
}
