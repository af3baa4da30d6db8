using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.Schema;

namespace QuareVel.Serialization.Xml.Contracts.Services;

/// <summary>
/// Validates an XML document against a schema set.
/// </summary>
public interface IProvideXmlValidationService
{
    /// <summary>
    /// Validates <paramref name="xmlDocument" /> when its root's default namespace is <paramref name="xmlNamespace" />.
    /// </summary>
    /// <returns>Whether the document is valid, and every validation event raised.</returns>
    (bool DocumentIsValid, IEnumerable<ValidationEventArgs> ValidationFailureMessages) Validate(XDocument xmlDocument, XmlSchemaSet xmlSchemaSet, string xmlNamespace);
}
