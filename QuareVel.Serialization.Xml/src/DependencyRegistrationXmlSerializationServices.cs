/*
 * Registers the XML serialization, deserialization, schema loading and validation services with
 * the container through the given registration service. String and Stream each get a serializer
 * and a deserializer, and XDocument gets only a deserializer. One schema loader class backs both
 * the single-schema and the schema-set contracts. Every registration uses a lifetime scope, and
 * the result of each TryRegister call is discarded.
 */
using System.IO;
using System.Xml.Linq;
using System.Xml.Schema;
using QuareVel.Assembly.Contracts.Services;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Serialization.Xml.Contracts.Services;
using QuareVel.Serialization.Xml.Services.Schemas;
using QuareVel.Serialization.Xml.Services.Serializations;
using QuareVel.Serialization.Xml.Services.Validation;

namespace QuareVel.Serialization.Xml;

public static class DependencyRegistrationXmlSerializationServices
{
    public static void RegisterServices(ITypeRegistrationService typeRegistrationService)
    {
        // Serialization
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideXmlSerializationService<string>, XmlStringSerializationProviderService>();

        // Deserialization
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideXmlDeserializationService<string>, XmlStringDeserializationProviderService>();

        // Serialization
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideXmlSerializationService<Stream>, XmlStreamSerializationProviderService>();

        // Deserialization
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideXmlDeserializationService<Stream>, XmlStreamDeserializationProviderService>();

        // Deserialization
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideXmlDeserializationService<XDocument>, XDocumentDeserializationService>();

        // Schema
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadResourceFromAssemblyService<XmlSchema>, XmlSchemaSetLoadService>();

        // Multiple Schema Load
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<ILoadMultipleResourceFromAssemblyService<XmlSchemaSet>, XmlSchemaSetLoadService>();

        // Validation
        _ = typeRegistrationService.TryRegisterTypeAsLifetimeScope<IProvideXmlValidationService, XmlValidationService>();
    }
}
