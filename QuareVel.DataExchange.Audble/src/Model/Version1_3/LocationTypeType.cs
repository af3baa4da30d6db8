using System;

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class LocationTypeType {
        private LocationTypeId idField;
        private LocationTypeValue valueField;

        [System.Xml.Serialization.XmlAttribute]
        public LocationTypeId id {
            get { return idField; }
            set { idField = value; }
        }

        [System.Xml.Serialization.XmlText]
        public LocationTypeValue Value {
            get { return valueField; }
            set { valueField = value; }
        }
    }
}
