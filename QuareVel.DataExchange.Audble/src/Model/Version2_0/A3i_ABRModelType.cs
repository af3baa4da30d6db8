namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class A3i_ABRModelType {
        
        private byte versionField;
        
        private string firmwareVersionField;
        
        private ScreeningMethodType methodField;
        
        private ScreeningApplicationType applicationField;
        
        private ushort percent_AmbientField;
        
        private ushort percent_MyogenicField;
        
        private RightEarResultType rightEarField;
        
        private LeftEarResultType leftEarField;
        
        private string uniqueIdField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string FirmwareVersion {
            get {
                return this.firmwareVersionField;
            }
            set {
                this.firmwareVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ScreeningMethodType Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ScreeningApplicationType Application {
            get {
                return this.applicationField;
            }
            set {
                this.applicationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public ushort Percent_Ambient {
            get {
                return this.percent_AmbientField;
            }
            set {
                this.percent_AmbientField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ushort Percent_Myogenic {
            get {
                return this.percent_MyogenicField;
            }
            set {
                this.percent_MyogenicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public RightEarResultType RightEar {
            get {
                return this.rightEarField;
            }
            set {
                this.rightEarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public LeftEarResultType LeftEar {
            get {
                return this.leftEarField;
            }
            set {
                this.leftEarField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string UniqueId {
            get {
                return this.uniqueIdField;
            }
            set {
                this.uniqueIdField = value;
            }
        }
    }
}
