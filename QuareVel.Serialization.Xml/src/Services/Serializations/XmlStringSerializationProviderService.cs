/*
 * Serializes an entity to an XML string whose declaration names UTF-8, by writing through
 * Utf8StringWriter.
 */
using System.Xml.Serialization;
using QuareVel.Serialization.Xml.Contracts.Services;
using QuareVel.Serialization.Xml.Helper;

namespace QuareVel.Serialization.Xml.Services.Serializations;

internal class XmlStringSerializationProviderService : IProvideXmlSerializationService<string>
{
    public object Configuration { get; set; }

    public string Serialize<T>(T entity)
        where T : class
    {
        var serializer = new XmlSerializer(typeof(T));

        using (var writer = new Utf8StringWriter())
        {
            // A null entity writes nothing, so the method returns an empty string.
            if (entity != null)
            {
                serializer.Serialize(writer, entity);
            }
        
            return writer.ToString();
        }
    }
}
