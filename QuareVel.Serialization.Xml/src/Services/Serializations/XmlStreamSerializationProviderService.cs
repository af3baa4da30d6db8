/*
 * Serializes an entity to UTF-8 XML without a byte order mark, in a new MemoryStream.
 */
using System.IO;
using System.Xml.Serialization;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.Serialization.Xml.Services.Serializations;

internal class XmlStreamSerializationProviderService : IProvideXmlSerializationService<Stream>
{
    public object Configuration { get; set; }

    public Stream Serialize<T>(T entity)
        where T : class
    {
        var serializer =new XmlSerializer(typeof(T));
        var stream = new MemoryStream();

        // Disposing the writer flushes its buffer into the stream, and leaveOpen keeps the
        // MemoryStream usable afterwards.
        using (var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false), 1024, leaveOpen: true))
        {
            if (entity != null)
            {
                serializer.Serialize(writer, entity);
            }
        } 
        
        // The stream is rewound so the caller reads the XML from the start; a null entity gives an
        // empty stream.
        stream.Position = 0;

        return stream;
    }
}
