namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_LeftDpTestDataType {
        private byte versionField;
        
        private byte calLevelField;
        
        private byte calResultField;
        
        private string singleResultField;
        
        private string winnersField;
        
        private string frameCounterField;
        
        private string maxCritsField;
        
        private string qCountersField;
        
        private string frequenciesField;
        
        private ushort dpVersionField;
        
        private string vectorsField;
        
        private string relTimeField;
        
        private byte leakSkipFlagField;
        
        private ProbeTypeType probeTypeField;
        
        private string typeField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }

        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }

        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }

        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }

        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }

        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }

        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }

        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }

        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }

        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }

        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }

        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }

        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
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

    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ESII_RightDpTestDataType {
        private byte versionField;
        
        private byte calLevelField;
        
        private byte calResultField;
        
        private string singleResultField;
        
        private string winnersField;
        
        private string frameCounterField;
        
        private string maxCritsField;
        
        private string qCountersField;
        
        private string frequenciesField;
        
        private ushort dpVersionField;
        
        private string vectorsField;
        
        private string relTimeField;
        
        private byte leakSkipFlagField;
        
        private ProbeTypeType probeTypeField;
        
        private string typeField;

        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }

        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }

        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }

        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }

        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }

        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }

        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }

        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }

        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }

        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }

        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }

        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }

        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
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
