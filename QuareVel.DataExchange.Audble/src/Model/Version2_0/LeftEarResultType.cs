namespace QuareVel.DataExchange.Audble.Model.Version2_0 {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class LeftEarResultType {
        
        private byte versionField;
        
        private int nSweepField;
        
        private int lrField;
        
        private short shiftField;
        
        private string binoRanField;
        
        private string abrSumField;
        
        private string lRValueField;
        
        private ushort lRCountField;
        
        private string typeField;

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
        public int NSweep {
            get {
                return this.nSweepField;
            }
            set {
                this.nSweepField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Lr {
            get {
                return this.lrField;
            }
            set {
                this.lrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public short Shift {
            get {
                return this.shiftField;
            }
            set {
                this.shiftField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string BinoRan {
            get {
                return this.binoRanField;
            }
            set {
                this.binoRanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string AbrSum {
            get {
                return this.abrSumField;
            }
            set {
                this.abrSumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string LRValue {
            get {
                return this.lRValueField;
            }
            set {
                this.lRValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public ushort LRCount {
            get {
                return this.lRCountField;
            }
            set {
                this.lRCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
