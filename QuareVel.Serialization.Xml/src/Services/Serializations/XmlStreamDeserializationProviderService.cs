/*
 * Deserializes an object of type T from an XML stream with XmlSerializer, reading from the
 * stream's current position.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.Serialization.Xml.Services.Serializations;

internal class XmlStreamDeserializationProviderService : IProvideXmlDeserializationService<Stream>
{
    public object Configuration { get; set; }

    public T Deserialize<T>(Stream stream)
        where T : class
    {
        // Unlike the string and XDocument deserializers, this one throws on null input rather than
        // returning null.
        if (stream == null)
        {
            throw new ArgumentNullException(nameof(stream));
        }

        var xmlSerializer = new XmlSerializer(typeof(T));
        var deserializeEntity = xmlSerializer.Deserialize(stream);

        return deserializeEntity as T;
    }
}
