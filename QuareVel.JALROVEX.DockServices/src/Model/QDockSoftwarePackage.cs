using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QuareVel.JALROVEX.DockServices.Model
{
    /// <remarks />
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute]
    [DebuggerStepThroughAttribute]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://devices.lorrotia.de/QDockSoftware")]
    public class QDockSoftwarePackage
    {
        /// <remarks />
        [XmlAttributeAttribute]
        public FileType Type { get; set; }

        /// <remarks />
        [XmlAttributeAttribute]
        public int Version { get; set; }

        /// <remarks />
        [XmlAttributeAttribute]
        public string FileName { get; set; }
    }
}
