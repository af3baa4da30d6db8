using System.Security.Cryptography;
using System.Text;

namespace QuareVel.Encryption
{
    /// <summary>
    /// MD5 hashes of text, for ids derived from another system's keys.
    /// </summary>
    public static class MD5Engine
    {
        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes (without a byte order mark) as a Guid; the same
        /// text always gives the same Guid.
        /// </summary>
        public static Guid GetMD5HashGuid(string text)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(new UTF8Encoding(false).GetBytes(text ?? string.Empty)));
            }
        }
    }
}
