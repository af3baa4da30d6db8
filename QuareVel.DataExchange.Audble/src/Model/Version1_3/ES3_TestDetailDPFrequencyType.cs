namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    using System.Xml.Serialization;

    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public partial class ES3_TestDetailDPFrequencyType {
        
        private byte versionField;
        
        private int frequencyTestedField;
        
        private int stimLevelField;
        
        private int frequencyResultField;
        
        private int noiseLevelField;
        
        private int progValField;
        
        private int bestRealField;
        
        private int bestImagField;
        
        private int bestClassField;
        
        private int frameCounterField;
        
        private int maxCritField;
        
        private string dpQCounterField;
        
        private ES3_XIntArrayType[] xValField;
        
        private ES3_YIntArrayType[] yValField;
        
        private string noiseLevelAccField;
        
        private string progValAccField;
        
        private string testResponseField;
        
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
        public int FrequencyTested {
            get {
                return this.frequencyTestedField;
            }
            set {
                this.frequencyTestedField = value;
            }
        }
        
        /// <remarks/>
        public int StimLevel {
            get {
                return this.stimLevelField;
            }
            set {
                this.stimLevelField = value;
            }
        }
        
        /// <remarks/>
        public int FrequencyResult {
            get {
                return this.frequencyResultField;
            }
            set {
                this.frequencyResultField = value;
            }
        }
        
        /// <remarks/>
        public int NoiseLevel {
            get {
                return this.noiseLevelField;
            }
            set {
                this.noiseLevelField = value;
            }
        }
        
        /// <remarks/>
        public int ProgVal {
            get {
                return this.progValField;
            }
            set {
                this.progValField = value;
            }
        }
        
        /// <remarks/>
        public int BestReal {
            get {
                return this.bestRealField;
            }
            set {
                this.bestRealField = value;
            }
        }
        
        /// <remarks/>
        public int BestImag {
            get {
                return this.bestImagField;
            }
            set {
                this.bestImagField = value;
            }
        }
        
        /// <remarks/>
        public int BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        /// <remarks/>
        public int FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        /// <remarks/>
        public int MaxCrit {
            get {
                return this.maxCritField;
            }
            set {
                this.maxCritField = value;
            }
        }
        
        /// <remarks/>
        public string DpQCounter {
            get {
                return this.dpQCounterField;
            }
            set {
                this.dpQCounterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ES3_XIntArray", IsNullable=false)]
        public ES3_XIntArrayType[] XVal {
            get {
                return this.xValField;
            }
            set {
                this.xValField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("ES3_YIntArray", IsNullable=false)]
        public ES3_YIntArrayType[] YVal {
            get {
                return this.yValField;
            }
            set {
                this.yValField = value;
            }
        }
        
        /// <remarks/>
        public string NoiseLevelAcc {
            get {
                return this.noiseLevelAccField;
            }
            set {
                this.noiseLevelAccField = value;
            }
        }
        
        /// <remarks/>
        public string ProgValAcc {
            get {
                return this.progValAccField;
            }
            set {
                this.progValAccField = value;
            }
        }
        
        /// <remarks/>
        public string TestResponse {
            get {
                return this.testResponseField;
            }
            set {
                this.testResponseField = value;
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
