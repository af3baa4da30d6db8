using System.CodeDom.Compiler;
using System;
using System.Xml.Serialization;

namespace QuareVel.JALROVEX.DockServices.Model;

/// <remarks/>
[Serializable]
[GeneratedCode("xsd", "4.8.3928.0")]
[XmlType(Namespace="http://devices.lorrotia.de/QDockSoftware")]
public enum FileType {
    /// <remarks/>
    BridgeWare,

    /// <remarks/>
    DirectPrint,

    /// <remarks/>
    Package,
}
