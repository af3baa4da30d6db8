/*
 * Turns an XML string back into an object of type T with XmlSerializer.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.Serialization.Xml.Services.Serializations;

internal class XmlStringDeserializationProviderService : IProvideXmlDeserializationService<string>
{
    public object Configuration { get; set; }

    public T Deserialize<T>(string representation)
        where T : class
    {
        // Null, empty or whitespace-only input returns null instead of throwing.
        if (string.IsNullOrWhiteSpace(representation))
        {
            return default(T);
        }

        // The string is encoded to UTF-8 bytes and read back through a MemoryStream.
        var byteData = Encoding.UTF8.GetBytes(representation);

        var memoryStream = new MemoryStream(byteData);
        var serializer = new XmlSerializer(typeof(T));
        var deserializeObject = serializer.Deserialize(memoryStream);

        return deserializeObject as T;
    }
}
