using QuareVel.Extensions.Contracts.Services;
using System;

namespace QuareVel.Extensions.Services
{
    /// <summary>
    /// Provides extension methods for byte arrays.
    /// </summary>
    internal class ByteArrayExtensionsService : IProvideByteArrayExtensionsService
    {
        /// <summary>
        /// Merges two byte arrays.
        /// </summary>
        /// <param name="array1">The first byte array.</param>
        /// <param name="array2">The second byte array.</param>
        /// <returns>The merged byte array.</returns>
        public byte[] Merge(byte[] array1, byte[] array2)
        {
            // The result length is the sum of both inputs, e.g. 3 + 2 bytes gives 5. A null array
            // throws on Length.
            var result = new byte[array1.Length + array2.Length];
            Buffer.BlockCopy(array1, 0, result, 0, array1.Length);
            // The second array is written at offset array1.Length, directly after the first.
            Buffer.BlockCopy(array2, 0, result, array1.Length, array2.Length);
            return result;
        }
    }
}
