namespace QuareVel.Extensions.Contracts.Services;

/// <summary>
/// Interface for service that serves extension methods for arrays of bytes.
/// </summary>
public interface IProvideByteArrayExtensionsService
{
    /// <summary>
    /// Merges two array, the second after the first.
    /// </summary>
    /// <param name="array1">The first array.</param>
    /// <param name="array2">The second array.</param>
    /// <returns>The merged array.</returns>
    byte[] Merge(byte[] array1, byte[] array2);
}
