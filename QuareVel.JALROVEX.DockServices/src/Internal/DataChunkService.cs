/*
 * Holds one loaded array and serves it in fixed-size chunks by index. A chunk comes back either as
 * a span over the original array or as an array segment padded with default values to the full
 * chunk size. Load must be called before any chunk is read; until then the service reports zero
 * size, zero chunks and a chunk size of 512.
 */
using System;

namespace QuareVel.JALROVEX.DockServices.Internal;

internal class DataChunkService<T> : IProvideDataChunkService<T>
{
    private T[] _data;
    public int TotalSize { get; private set; }
    public int ChunkSize { get; private set; }
    public int TotalChunks { get; private set; }

    public DataChunkService()
    {
        _data = Array.Empty<T>();
        TotalSize = 0;
        ChunkSize = 512;
        TotalChunks = 0;
    }

    #region IProvideChunkService

    public void Load(T[] data, int chunkSize)
    {
        _data = data;
        TotalSize = data.Length;
        ChunkSize = chunkSize;
        // Rounds up so that a partial tail still counts as a chunk: 1300 items in chunks of 512
        // give ceil(2.54) = 3 chunks.
        TotalChunks = (int)Math.Ceiling(TotalSize / (double)ChunkSize);
    }

    public Span<T> GetSpan(int chunkNumber)
    {
        if (chunkNumber < 0 || chunkNumber > TotalChunks)
        {
            throw new ArgumentOutOfRangeException(nameof(chunkNumber));
        }

        var (segmentStart, segmentSize) = GetSegmentInfo(chunkNumber);
        var segment = new Span<T>(_data, segmentStart, segmentSize);
        return segment;
    }
    
    public ArraySegment<T> GetArraySegment(int chunkNumber)
    {
        if (chunkNumber < 0 || chunkNumber > TotalChunks)
        {
            throw new ArgumentOutOfRangeException(nameof(chunkNumber));
        }

        var (segmentStart, segmentSize) = GetSegmentInfo(chunkNumber);
        var segmentArray = new ArraySegment<T>(_data, segmentStart, segmentSize);

        // Only a shorter tail chunk is copied into a new array of ChunkSize. Full chunks remain
        // views over the loaded array.
        var segmentArrayHasMissingEntries = segmentSize < ChunkSize;
        if (segmentArrayHasMissingEntries)
        {
            T[] resizedSegmentArray = new T[ChunkSize];
            segmentArray.CopyTo(resizedSegmentArray);
            var diff = ChunkSize - segmentArray.Count;
            Array.Clear(resizedSegmentArray, segmentArray.Count, diff);
            segmentArray = new ArraySegment<T>(resizedSegmentArray);
        }

        return segmentArray;
    }

    private (int segmentStart, int segmentSize) GetSegmentInfo(int chunkNumber)
    {
        var segmentStart = chunkNumber * ChunkSize;
        // For chunk 2 of 1300 items at 512 per chunk, the start is 1024, and 1024 + 512 exceeds
        // 1300, so the size is 1300 - 1024 = 276.
        if (segmentStart + ChunkSize <= TotalSize)
        {
            return (segmentStart, ChunkSize);
        }

        return (segmentStart, TotalSize - segmentStart);

    }
    #endregion
}
