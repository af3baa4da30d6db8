/*
 * Checks a serialized export document against the embedded XML schema and returns whether it is
 * valid, together with the failure messages. The schema set is read from a resource of the
 * executing assembly and cached through a Lazy field on first use. Validate strips a UTF-8
 * preamble, parses the text into an XDocument and hands it to the shared validation service with
 * the cached set and the namespace. Failures are logged one by one, and any exception during
 * parsing or validation is logged and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;

using QuareVel.Assembly.Contracts.Services;
using QuareVel.DataExchange.BavariaSolronor.Contracts.Services.Xml;
using QuareVel.DataExchange.BavariaSolronor.Model;
using QuareVel.Logger.Contracts.Services;
using QuareVel.Serialization.Xml.Contracts.Services;

namespace QuareVel.DataExchange.BavariaSolronor.Services.Xml
{
    /// <summary>
    /// Validates serialized export bytes against the embedded SOLRONOR schema in the
    /// urn:solronor-bayern-de:hoerscreening-xml namespace.
    /// </summary>
    internal class BavariaSolronorXmlValidationService : IValidateBavariaSolronorXmlDataService
    {
        #region Constant and Read-Only Fields

        /// <summary>
        /// Created in the constructor but loaded only on first access of Value, so the resource is
        /// read once per instance; Lazy's default mode is thread-safe.
        /// </summary>
        private readonly Lazy<XmlSchemaSet> _lazyBavariaSolronorSchemaSet;

        private readonly ILogger _logger;

        private readonly IProvideXmlValidationService _xmlValidationService;
        private readonly ILoadMultipleResourceFromAssemblyService<XmlSchemaSet> _xmlSchemaSetLoadService;
        private readonly IProvideExecutingAssemblyService _assemblyService;

        /// <summary>
        /// Manifest resource name, which must match the full name of the embedded schema in the
        /// assembly.
        /// </summary>
        private const string BavariaSolronorSchemaResourceFile = @"QuareVel.DataExchange.BavariaSolronor.Model.SolronorHoerscreening.xsd";

        private const string XmlNamespace = "urn:solronor-bayern-de:hoerscreening-xml";

        #endregion

        #region Constructors

        public BavariaSolronorXmlValidationService(
            ILogFactoryService logFactoryService,
            IProvideXmlValidationService xmlValidationService,
            ILoadMultipleResourceFromAssemblyService<XmlSchemaSet> xmlSchemaSetLoadService,
            IProvideExecutingAssemblyService assemblyService)
        {
            if (logFactoryService == null) throw new ArgumentNullException(nameof(logFactoryService));

            _xmlValidationService = xmlValidationService ?? throw new ArgumentNullException(nameof(xmlValidationService));
            _xmlSchemaSetLoadService = xmlSchemaSetLoadService ?? throw new ArgumentNullException(nameof(xmlSchemaSetLoadService));
            _assemblyService = assemblyService ?? throw new ArgumentNullException(nameof(assemblyService));

            _logger = logFactoryService.Create(Constants.LoggerName);
            _lazyBavariaSolronorSchemaSet = new Lazy<XmlSchemaSet>(LoadSchemaSet);
        }

        #endregion

        #region IValidateBavariaSolronorXmlDataService

        /// <summary>
        /// Null or empty input is rejected outright. An invalid document yields false plus its
        /// messages; a valid one yields true and an empty sequence.
        /// </summary>
        public (bool, IEnumerable<string>) Validate(byte[] serializedXmlDocument)
        {
            if (serializedXmlDocument == null) throw new ArgumentNullException(nameof(serializedXmlDocument));
            if (serializedXmlDocument.Length == 0) throw new ArgumentOutOfRangeException(nameof(serializedXmlDocument));

            // Loads the schema set again on each call and discards it. A missing assembly or
            // schema therefore raises InvalidOperationException here, outside the try block and
            // before parsing; validation itself uses the cached set.
            var _ = LoadSchemaSet();

            try
            {
                // We need to remove the UTF-8 preamble, since the LINQ-to-XML DOM does not handle documents with XML declarations and a different encoding then "UTF-16".

                var preamble = Encoding.UTF8.GetPreamble();

                // Take stops at the end of the array, so input shorter than the preamble compares
                // unequal and is decoded whole. Example: with the three-byte preamble present, a
                // 100-byte array is decoded from offset 3 for 97 bytes.
                var containsPreamble = preamble.SequenceEqual(serializedXmlDocument.Take(preamble.Length));
                var xml = containsPreamble
                    ? Encoding.UTF8.GetString(serializedXmlDocument, preamble.Length, serializedXmlDocument.Length - preamble.Length)
                    : Encoding.UTF8.GetString(serializedXmlDocument);

                var document = XDocument.Parse(xml);

                var validationResult = _xmlValidationService.Validate(document, _lazyBavariaSolronorSchemaSet.Value, XmlNamespace);
                if (validationResult.DocumentIsValid == false)
                {
                    // Messages are projected before logging; a null entry becomes a null string in
                    // the returned list.
                    var validationFailureMessages = validationResult.ValidationFailureMessages?.Select(x => x?.Message).ToList();
                    if (validationFailureMessages != null && validationFailureMessages.Any())
                    {
                        // Each non-null failure is logged together with its own exception.
                        foreach (var validationFailureMessage in validationResult.ValidationFailureMessages)
                        {
                            if (validationFailureMessage == null) continue;

                            _logger.Error(validationFailureMessage.Exception, "SOLRONOR Bavaria - Validation Failure - " + validationFailureMessage.Message);
                        }
                    }

                    // The returned list is null when the validation service reported no message
                    // collection.
                    return (false, validationFailureMessages);
                }

                return (true, Array.Empty<string>());
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "Failure while validating Bavaria SOLRONOR XML document.");

                // A bare throw rethrows the original exception with its stack trace after it has
                // been logged.
                throw;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Throws InvalidOperationException when the executing assembly cannot be obtained or no
        /// schema set comes back for the resource name.
        /// </summary>
        private XmlSchemaSet LoadSchemaSet()
        {
            var executingAssembly = _assemblyService.Get();
            if (executingAssembly == default(System.Reflection.Assembly)) throw new InvalidOperationException("Executing assembly can't be found");

            var medicalImportSchemaSet = _xmlSchemaSetLoadService.Load(executingAssembly, new List<string> { BavariaSolronorSchemaResourceFile });
            return medicalImportSchemaSet ?? throw new InvalidOperationException("SchemaSet for XML data is missing.");
        }

        #endregion
    }
}
