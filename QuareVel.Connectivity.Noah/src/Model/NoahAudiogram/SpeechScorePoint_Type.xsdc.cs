namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class SpeechScorePoint_Type {
        
        private decimal stimulusLevelField;
        
        private decimal maskingLevelField;
        
        private bool maskingLevelFieldSpecified;
        
        private decimal scorePercentField;
        
        private string numberOfWordsField;
        
        private PointStatus_Type speechPointStatusField;
        
        private AdditionalMasking_Type additionalMaskingPointField;
        
        public decimal StimulusLevel {
            get {
                return this.stimulusLevelField;
            }
            set {
                this.stimulusLevelField = value;
            }
        }
        
        public decimal MaskingLevel {
            get {
                return this.maskingLevelField;
            }
            set {
                this.maskingLevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingLevelSpecified {
            get {
                return this.maskingLevelFieldSpecified;
            }
            set {
                this.maskingLevelFieldSpecified = value;
            }
        }
        
        public decimal ScorePercent {
            get {
                return this.scorePercentField;
            }
            set {
                this.scorePercentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string NumberOfWords {
            get {
                return this.numberOfWordsField;
            }
            set {
                this.numberOfWordsField = value;
            }
        }
        
        public PointStatus_Type SpeechPointStatus {
            get {
                return this.speechPointStatusField;
            }
            set {
                this.speechPointStatusField = value;
            }
        }
        
        public AdditionalMasking_Type AdditionalMaskingPoint {
            get {
                return this.additionalMaskingPointField;
            }
            set {
                this.additionalMaskingPointField = value;
            }
        }
    }
}
