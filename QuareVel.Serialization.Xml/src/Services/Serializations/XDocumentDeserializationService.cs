/*
 * Deserializes an object of type T from the root element of an XDocument using XmlSerializer.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.Serialization.Xml.Services.Serializations;

internal class XDocumentDeserializationService : IProvideXmlDeserializationService<XDocument>
{
    public object Configuration { get; set; }

    public T Deserialize<T>(XDocument representation)
        where T : class
    {
        // A null document, or one without a root element, yields null, since T is a reference
        // type.
        if (representation?.Root == null)
        {
            return default(T);
        }

        var serializer = new XmlSerializer(typeof(T));
        using (var reader = representation.Root.CreateReader())
        {
            var entity = serializer.Deserialize(reader);
            return entity as T;
        }
    }
}
