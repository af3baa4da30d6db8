using Himsa.Noah.Modules;

namespace QuareVel.Connectivity.Noah.Model
{
    /// <summary>
    /// A Noah action together with the session that holds it.
    /// </summary>
    public class NoahActionInformation
    {
        public Session NoahSession { get; set; }

        public Action NoahAction { get; set; }
    }

    /// <summary>
    /// One test of a Noah action's private data that holds several tests: its record identifier
    /// and the serialized test.
    /// </summary>
    public class ManufacturerPrivateDataBlob
    {
        public ushort RecordIdentifier { get; set; }

        public string Data { get; set; }
    }
}
