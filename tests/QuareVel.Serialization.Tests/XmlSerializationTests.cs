/*
 * Round-trips a Device through XML as a string, a Stream and an XDocument, and validates documents
 * against Device.xsd, loaded as an embedded resource of the executing assembly. The validation
 * tests pass Device's namespace as the target, so the XmlRoot namespace, the schema and that
 * argument must agree. The last test checks that missing or blank resource names are skipped and
 * that truncated XML throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Xml.Contracts.Services;
using Xunit;

namespace QuareVel.Serialization.Tests;

[XmlRoot(Namespace = DeviceNamespace)]
public class Device
{
    /// <summary>
    /// A const, so the same text can serve both in the XmlRoot attribute and as the target
    /// namespace the tests validate against.
    /// </summary>
    public const string DeviceNamespace = "urn:test:device";
    public string Serial { get; set; }
    public int Channel { get; set; }
}

public class XmlSerializationTests
{
    private readonly ITypeResolverService _resolver = SerializationContainer.Build();

    [Fact]
    public void XmlTextRoundTripsAndDeclaresUtf8()
    {
        var xml = _resolver.Resolve<IProvideXmlSerializationService<string>>().Serialize(new Device { Serial = "A-17", Channel = 2 });
        var result = _resolver.Resolve<IProvideXmlDeserializationService<string>>().Deserialize<Device>(xml);

        // The declaration must say utf-8 even though the result is a .NET string.
        Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
        Assert.Equal("A-17", result.Serial);
        Assert.Equal(2, result.Channel);
    }

    [Fact]
    public void XmlStreamRoundTrips()
    {
        // The using disposes the stream after the test, once the deserializer has read it.
        using var stream = _resolver.Resolve<IProvideXmlSerializationService<Stream>>().Serialize(new Device { Serial = "B-3", Channel = 1 });
        var result = _resolver.Resolve<IProvideXmlDeserializationService<Stream>>().Deserialize<Device>(stream);

        Assert.Equal("B-3", result.Serial);
    }

    [Fact]
    public void DocumentMatchingTheEmbeddedSchemaIsValidatedAndRead()
    {
        var document = XDocument.Parse(_resolver.Resolve<IProvideXmlSerializationService<string>>().Serialize(new Device { Serial = "C-9", Channel = 4 }));

        // Validate returns a pair: whether the document is valid, and the validation messages.
        var (isValid, details) = _resolver.Resolve<IProvideXmlValidationService>().Validate(document, LoadSchemaSet(), Device.DeviceNamespace);
        var device = _resolver.Resolve<IProvideXmlDeserializationService<XDocument>>().Deserialize<Device>(document);

        Assert.True(isValid);
        Assert.Empty(details);
        Assert.Equal("C-9", device.Serial);
    }

    [Fact]
    public void SchemaViolationAndForeignNamespaceAreInvalid()
    {
        var validator = _resolver.Resolve<IProvideXmlValidationService>();
        var schemaSet = LoadSchemaSet();
        // "two" is not a valid Channel value, so this document should give exactly one error.
        var wrongType = XDocument.Parse("<Device xmlns=\"urn:test:device\"><Serial>D</Serial><Channel>two</Channel></Device>");
        var foreign = XDocument.Parse("<Device xmlns=\"urn:other\"><Serial>D</Serial><Channel>2</Channel></Device>");

        var schemaViolation = validator.Validate(wrongType, schemaSet, Device.DeviceNamespace);
        var foreignNamespace = validator.Validate(foreign, schemaSet, Device.DeviceNamespace);

        Assert.False(schemaViolation.DocumentIsValid);
        Assert.Equal(XmlSeverityType.Error, schemaViolation.ValidationFailureMessages.Single().Severity);
        Assert.False(foreignNamespace.DocumentIsValid);
        // A document in another namespace is invalid yet yields no messages, so callers cannot
        // rely on messages alone to see a rejection.
        Assert.Empty(foreignNamespace.ValidationFailureMessages);
    }

    [Fact]
    public void MissingSchemaResourceIsSkippedAndMalformedXmlThrows()
    {
        var assembly = _resolver.Resolve<IProvideExecutingAssemblyService>().Get();
        // "Missing.xsd" does not exist and " " is blank; both are skipped without an exception, so
        // the set stays empty.
        var schemaSet = _resolver.Resolve<ILoadMultipleResourceFromAssemblyService<XmlSchemaSet>>().Load(assembly, new List<string> { "Missing.xsd", " " });

        Assert.Equal(0, schemaSet.Count);
        // XmlSerializer reports malformed XML as an InvalidOperationException that wraps the
        // parser's error.
        Assert.Throws<InvalidOperationException>(() => _resolver.Resolve<IProvideXmlDeserializationService<string>>().Deserialize<Device>("<Device xmlns=\"urn:test:device\"><Serial>"));
    }

    /// <summary>
    /// Builds a new schema set on every call, so no test sees another's compiled schemas.
    /// </summary>
    private XmlSchemaSet LoadSchemaSet()
    {
        var assembly = _resolver.Resolve<IProvideExecutingAssemblyService>().Get();
        return _resolver.Resolve<ILoadMultipleResourceFromAssemblyService<XmlSchemaSet>>().Load(assembly, new List<string> { "Device.xsd" });
    }
}
