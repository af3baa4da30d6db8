namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ASII_LeftDpDiagTestDataType {
        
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
        
        /// <remarks/>
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public byte CalLevel {
            get {
                return this.calLevelField;
            }
            set {
                this.calLevelField = value;
            }
        }
        
        /// <remarks/>
        public byte CalResult {
            get {
                return this.calResultField;
            }
            set {
                this.calResultField = value;
            }
        }
        
        /// <remarks/>
        public string SingleResult {
            get {
                return this.singleResultField;
            }
            set {
                this.singleResultField = value;
            }
        }
        
        /// <remarks/>
        public string Winners {
            get {
                return this.winnersField;
            }
            set {
                this.winnersField = value;
            }
        }
        
        /// <remarks/>
        public string FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        /// <remarks/>
        public string MaxCrits {
            get {
                return this.maxCritsField;
            }
            set {
                this.maxCritsField = value;
            }
        }
        
        /// <remarks/>
        public string QCounters {
            get {
                return this.qCountersField;
            }
            set {
                this.qCountersField = value;
            }
        }
        
        /// <remarks/>
        public string Frequencies {
            get {
                return this.frequenciesField;
            }
            set {
                this.frequenciesField = value;
            }
        }
        
        /// <remarks/>
        public ushort DpVersion {
            get {
                return this.dpVersionField;
            }
            set {
                this.dpVersionField = value;
            }
        }
        
        /// <remarks/>
        public string Vectors {
            get {
                return this.vectorsField;
            }
            set {
                this.vectorsField = value;
            }
        }
        
        /// <remarks/>
        public string RelTime {
            get {
                return this.relTimeField;
            }
            set {
                this.relTimeField = value;
            }
        }
        
        /// <remarks/>
        public byte LeakSkipFlag {
            get {
                return this.leakSkipFlagField;
            }
            set {
                this.leakSkipFlagField = value;
            }
        }
        
        /// <remarks/>
        public ProbeTypeType ProbeType {
            get {
                return this.probeTypeField;
            }
            set {
                this.probeTypeField = value;
            }
        }
        
        /// <remarks/>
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
