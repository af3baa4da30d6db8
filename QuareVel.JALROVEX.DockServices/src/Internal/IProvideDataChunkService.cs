using System;

namespace QuareVel.JALROVEX.DockServices.Internal;

/// <summary>
/// A service that slices the big array into chunks of memory.
/// </summary>
/// <typeparam name="T">The type of the data.</typeparam>
internal interface IProvideDataChunkService<T>
{
    /// <summary>
    /// Loads the data and slices the big array into chunks of memory.
    /// </summary>
    void Load(T[] data, int chunkSize);

    /// <summary>
    /// Gets the span that refers to the portion of the *big* array.
    /// </summary>
    /// <param name="chunkNumber">The chunk number.</param>
    /// <returns>Span that refers to that portion of the memory.</returns>
    Span<T> GetSpan(int chunkNumber);

    /// <summary>
    /// Gets the array segment that refers to the portion of the *big* array.
    /// </summary>
    /// <param name="chunkNumber">The chunk number.</param>
    /// <returns>Array segment that refers to that portion of the memory.</returns>
    ArraySegment<T> GetArraySegment(int chunkNumber);


    /// <summary>
    /// Gets the chunk size.
    /// </summary>
    int ChunkSize { get; }

    /// <summary>
    /// Gets the total chunks that came out of the input array of bytes.
    /// </summary>
    int TotalChunks { get; }

    /// <summary>
    /// Gets the size of the original array.
    /// </summary>
    int TotalSize { get; }
}
