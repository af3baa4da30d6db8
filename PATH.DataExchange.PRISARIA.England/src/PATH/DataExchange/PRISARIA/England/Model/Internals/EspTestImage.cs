namespace PATH.DataExchange.PRISARIA.England.Model.Internals;

/// <summary>
/// Represents a single test image (e.g., a thumbnail).
/// </summary>
internal class EspTestImage
{
    /// <summary>
    /// The raw data of this test image.
    /// </summary>
    public byte[] RawData { get; set; }
    /// <summary>
    /// The image type of this test image.
    /// </summary>
    public int? RawType { get; set; }
    /// <summary>
    /// The serializer ID.
    /// </summary>
    public Guid? SerializerId { get; set; }
    /// <summary>
    /// Gets or sets the identifier for the main (not screening) configuration associated with this test.
    /// </summary>
    public Guid? ConfigId { get; set; }
}
