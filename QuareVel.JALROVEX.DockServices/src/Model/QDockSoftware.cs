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
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://devices.lorrotia.de/QDockSoftware")]
    [XmlRootAttribute(Namespace = "http://devices.lorrotia.de/QDockSoftware", IsNullable = false)]
    public class QDockSoftware
    {
        /// <remarks />
        public string Description { get; set; }

        /// <remarks />
        public System.DateTime Date { get; set; }

        /// <remarks />
        public string Version { get; set; }

        /// <remarks />
        [XmlArrayItemAttribute(IsNullable = false)]
        public QDockSoftwarePackage[] QDockSoftwarePackages { get; set; }
    }
}
