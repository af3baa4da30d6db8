/*
 * Validates an XDocument against a schema set and returns whether it passed, together with the
 * validation events raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.Serialization.Xml.Services.Validation;

internal class XmlValidationService : IProvideXmlValidationService
{
    public (bool, IEnumerable<ValidationEventArgs>) Validate(XDocument xmlDocument, XmlSchemaSet xmlSchemaSet, string xmlNamespace)
    {
        if (xmlDocument == null)
        {
            throw new ArgumentNullException(nameof(xmlDocument));
        }

        if (xmlSchemaSet == null)
        {
            throw new ArgumentNullException(nameof(xmlSchemaSet));
        }

        if (string.IsNullOrWhiteSpace(xmlNamespace))
        {
            throw new ArgumentOutOfRangeException(nameof(xmlNamespace));
        }

        // The result stays false, with no details, when the set holds no schemas or the root's
        // default namespace differs from the expected one.
        var isValid = false;
        var validationDetails = new List<ValidationEventArgs>();

        if (xmlSchemaSet.Count <= 0)
        {
            return (isValid, validationDetails);
        }

        // A document with no root gives a null namespace, which never equals the non-blank
        // expected namespace, so it fails here.
        var rootNamespace = xmlDocument.Root?.GetDefaultNamespace().NamespaceName;

        if (string.CompareOrdinal(rootNamespace, xmlNamespace) != 0)
        {
            return (isValid, validationDetails);
        }
        
        isValid = true;

        // Only Error severity clears isValid, while warnings are still collected but leave it
        // true. For example, one warning and no errors returns true with one detail.
        xmlDocument.Validate(xmlSchemaSet, (_, args) =>
        {
            if (args?.Severity == XmlSeverityType.Error)
            {
                isValid = false;
            }

            if (args != null)
            {
                validationDetails.Add(args);
            }
        });

        return (isValid, validationDetails);
    }
}
