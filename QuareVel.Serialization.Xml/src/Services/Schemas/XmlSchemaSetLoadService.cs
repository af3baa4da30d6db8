/*
 * Reads XML schemas embedded as assembly resources. The single-name Load gets a stream from the
 * injected resource loader, parses it with XmlSchema.Read, and returns null when no stream comes
 * back. The multi-name Load calls it once per name and gathers the results into one XmlSchemaSet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Schema;
using QuareVel.Assembly.Contracts.Services;

namespace QuareVel.Serialization.Xml.Services.Schemas;

internal class XmlSchemaSetLoadService : ILoadResourceFromAssemblyService<XmlSchema>, ILoadMultipleResourceFromAssemblyService<XmlSchemaSet>
{
    private readonly ILoadResourceFromAssemblyService _resourceLoadService;

    public XmlSchemaSetLoadService(ILoadResourceFromAssemblyService resourceLoadService)
    {
        _resourceLoadService = resourceLoadService ?? throw new ArgumentNullException(nameof(resourceLoadService));
    }

    public XmlSchemaSet Load(System.Reflection.Assembly assembly, IEnumerable<string> xmlSchemaResourceNames)
    {
        var xmlSchemaSet = new XmlSchemaSet();
        
        foreach (var xmlSchemaResourceName in xmlSchemaResourceNames)
        {
            // Blank names are skipped here because the single-name Load would throw
            // ArgumentOutOfRangeException for them.
            if (string.IsNullOrWhiteSpace(xmlSchemaResourceName))
            {
                continue;
            }
            
            var xmlSchema = Load(assembly, xmlSchemaResourceName);

            // Resources the loader cannot find yield null and are left out, so the returned set
            // may be empty.
            if (xmlSchema != null)
            {
                xmlSchemaSet.Add(xmlSchema);
            }
        }

        return xmlSchemaSet;
    }

    public XmlSchema Load(System.Reflection.Assembly assembly, string resourceName)
    {
        if (assembly == null)
        {
            throw new ArgumentNullException(nameof(assembly));
        }

        if (string.IsNullOrWhiteSpace(resourceName))
        {
            throw new ArgumentOutOfRangeException(nameof(resourceName));
        }
        
        var stream = _resourceLoadService.Load(assembly, resourceName);

        if (stream == null)
        {
            return null;
        }
        
        var streamReader = new StreamReader(stream);
        // No validation callback is passed, so schema syntax errors raise an exception instead of
        // being reported.
        var xmlSchema = XmlSchema.Read(streamReader, null);

        return xmlSchema;
    }
}
