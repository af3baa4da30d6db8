namespace QuareVel.DataExchange.Audble.Model.Algo7i_Version1_0 {
    using System.Xml.Serialization;
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.audio-vendor.example/audbleXml")]
    public class A5_LeftAbrDetailsType {
        
        private byte versionField;
        
        private string detailsIdField;
        
        private EarType testedEarField;
        
        private LeftTestResultType resultField;
        
        private EarScreeningStateType fullResultField;
        
        private int sweepsField;
        
        private int sweepsRejectedField;
        
        private int lrField;
        
        private int templateShiftField;
        
        private string binoRanField;
        
        private string aBRSummaryDataField;
        
        private string likehoodRatioHistoryField;
        
        private short likehoodRatioHistoryCountField;
        
        private string typeField;
        
        public byte version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        public string DetailsId {
            get {
                return this.detailsIdField;
            }
            set {
                this.detailsIdField = value;
            }
        }
        
        public EarType TestedEar {
            get {
                return this.testedEarField;
            }
            set {
                this.testedEarField = value;
            }
        }
        
        public LeftTestResultType Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public EarScreeningStateType FullResult {
            get {
                return this.fullResultField;
            }
            set {
                this.fullResultField = value;
            }
        }
        
        public int Sweeps {
            get {
                return this.sweepsField;
            }
            set {
                this.sweepsField = value;
            }
        }
        
        public int SweepsRejected {
            get {
                return this.sweepsRejectedField;
            }
            set {
                this.sweepsRejectedField = value;
            }
        }
        
        public int LR {
            get {
                return this.lrField;
            }
            set {
                this.lrField = value;
            }
        }
        
        public int TemplateShift {
            get {
                return this.templateShiftField;
            }
            set {
                this.templateShiftField = value;
            }
        }
        
        public string BinoRan {
            get {
                return this.binoRanField;
            }
            set {
                this.binoRanField = value;
            }
        }
        
        public string ABRSummaryData {
            get {
                return this.aBRSummaryDataField;
            }
            set {
                this.aBRSummaryDataField = value;
            }
        }
        
        public string LikehoodRatioHistory {
            get {
                return this.likehoodRatioHistoryField;
            }
            set {
                this.likehoodRatioHistoryField = value;
            }
        }
        
        public short LikehoodRatioHistoryCount {
            get {
                return this.likehoodRatioHistoryCountField;
            }
            set {
                this.likehoodRatioHistoryCountField = value;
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
