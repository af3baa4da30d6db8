/*
 * Base class for checking XML documents against schemas stored as manifest resources in a given
 * assembly. Each Validate overload catches every exception and returns (false, message), so
 * callers receive a result tuple rather than an exception. The steps run in order: the text is
 * parsed into an XDocument, an empty schema set is rejected, and the root's default namespace is
 * compared when one was configured. Finally the document is checked against the schema set.
 * Success returns (true, empty string). A schema failure returns only a general invalid-message
 * text, not the individual validation details.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Schema;
using Extensions = System.Xml.Schema.Extensions;
using PATH.DataExchange.PRISARIA.England.ResourceFiles;

namespace PATH.DataExchange.PRISARIA.England.Services.XML
{
    public class XmlSchemaValidationServiceBase
    {
        private readonly Assembly _executingAssembly;
        private readonly string _defaultNameSpace;

        /// <summary>
        /// executingAssembly is where schema resources are read from. A null or blank
        /// defaultNameSpace turns the namespace check off.
        /// </summary>
        public XmlSchemaValidationServiceBase(Assembly executingAssembly, string defaultNameSpace = null)
        {
            _executingAssembly = executingAssembly;
            _defaultNameSpace = defaultNameSpace;
        }
        protected (bool, string) Validate(string documentText, XmlSchemaSet xmlSchemaSet)
        {
            try
            {
                // A parse failure is returned as (false, the exception message).
                var xmlDocument = XDocument.Parse(documentText);
                return Validate(xmlDocument, xmlSchemaSet);
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        protected (bool, string) Validate(XDocument xmlDocument, XmlSchemaSet xmlSchemaSet)
        {
            try
            {
                // An empty set is rejected before validation runs. This is what happens when every
                // resource name given to LoadSchemaResourceFiles is blank.
                if (xmlSchemaSet.Count <= 0)
                {
                    return (false, EspResources.Esp_EmptySchemaSet);
                }

                if (!string.IsNullOrWhiteSpace(_defaultNameSpace))
                {
                    // The comparison is ordinal and case-sensitive. A document without a root
                    // gives a null namespace, which never equals a non-blank expected value, so it
                    // fails with that value inserted into the message.
                    var result = xmlDocument.Root?.GetDefaultNamespace().NamespaceName;
                    if (string.CompareOrdinal(result, _defaultNameSpace) != 0)
                    {
                        // If the resource string is null, "{0}" is used as the format, so the
                        // message is just the namespace that was found.
                        return (false, string.Format(EspResources.Esp_WrongNameSpace ?? "{0}", result));
                    }
                }

                var isValid = true;
                // Because a handler is supplied, schema problems do not throw. Any event reported
                // to the handler marks the document invalid.
                Extensions.Validate(xmlDocument, xmlSchemaSet, (sender, args) => isValid = false);
                return (isValid, isValid ? string.Empty : EspResources.Esp_InvalidMessage);
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        protected (bool, string) Validate(XDocument xmlDocument, string[] xmlSchemaResourceNames)
        {
            try
            {
                var xmlSchemaSet = LoadSchemaResourceFiles(xmlSchemaResourceNames);
                return Validate(xmlDocument, xmlSchemaSet);
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }

        /// <summary>
        /// Blank names are skipped and null schemas are not added, so the returned set can be
        /// empty.
        /// </summary>
        protected XmlSchemaSet LoadSchemaResourceFiles(string[] xmlSchemaResourceNames)
        {
            var xmlSchemaSet = new XmlSchemaSet();
            foreach (var xmlSchemaResourceName in xmlSchemaResourceNames)
            {
                if (!string.IsNullOrWhiteSpace(xmlSchemaResourceName))
                {
                    var xmlSchema = this.LoadFromResource(xmlSchemaResourceName);

                    if (xmlSchema != null)
                    {
                        xmlSchemaSet.Add(xmlSchema);
                    }
                }
            }

            return xmlSchemaSet;
        }

        /// <summary>
        /// The name must be the full manifest resource name in _executingAssembly.
        /// </summary>
        private XmlSchema LoadFromResource(string xmlSchemaResourceName)
        {
            var stream = _executingAssembly.GetManifestResourceStream(xmlSchemaResourceName);
            var reader = new StreamReader(stream);
            var result = XmlSchema.Read(reader, null);

            return result;
        }
    }
}
