namespace QuareVel.DataExchange.Audble.Model.Version1_4 {
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
    public class ES3_TestDetailDPFrequencyType {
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
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public int FrequencyTested {
            get {
                return this.frequencyTestedField;
            }
            set {
                this.frequencyTestedField = value;
            }
        }
        
        public int StimLevel {
            get {
                return this.stimLevelField;
            }
            set {
                this.stimLevelField = value;
            }
        }
        
        public int FrequencyResult {
            get {
                return this.frequencyResultField;
            }
            set {
                this.frequencyResultField = value;
            }
        }
        
        public int NoiseLevel {
            get {
                return this.noiseLevelField;
            }
            set {
                this.noiseLevelField = value;
            }
        }
        
        public int ProgVal {
            get {
                return this.progValField;
            }
            set {
                this.progValField = value;
            }
        }
        
        public int BestReal {
            get {
                return this.bestRealField;
            }
            set {
                this.bestRealField = value;
            }
        }
        
        public int BestImag {
            get {
                return this.bestImagField;
            }
            set {
                this.bestImagField = value;
            }
        }
        
        public int BestClass {
            get {
                return this.bestClassField;
            }
            set {
                this.bestClassField = value;
            }
        }
        
        public int FrameCounter {
            get {
                return this.frameCounterField;
            }
            set {
                this.frameCounterField = value;
            }
        }
        
        public int MaxCrit {
            get {
                return this.maxCritField;
            }
            set {
                this.maxCritField = value;
            }
        }
        
        public string DpQCounter {
            get {
                return this.dpQCounterField;
            }
            set {
                this.dpQCounterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ES3_XIntArray", IsNullable=false)]
        public ES3_XIntArrayType[] XVal {
            get {
                return this.xValField;
            }
            set {
                this.xValField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ES3_YIntArray", IsNullable=false)]
        public ES3_YIntArrayType[] YVal {
            get {
                return this.yValField;
            }
            set {
                this.yValField = value;
            }
        }
        
        public string NoiseLevelAcc {
            get {
                return this.noiseLevelAccField;
            }
            set {
                this.noiseLevelAccField = value;
            }
        }
        
        public string ProgValAcc {
            get {
                return this.progValAccField;
            }
            set {
                this.progValAccField = value;
            }
        }
        
        public string TestResponse {
            get {
                return this.testResponseField;
            }
            set {
                this.testResponseField = value;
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
