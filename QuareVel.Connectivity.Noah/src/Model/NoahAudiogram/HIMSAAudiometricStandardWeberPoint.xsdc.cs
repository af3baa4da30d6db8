namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class HIMSAAudiometricStandardWeberPoint {
        
        private string stimulusFrequencyField;
        
        private decimal stimulusLevelField;
        
        private WeberPointStatus_Type pointStatusField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string StimulusFrequency {
            get {
                return this.stimulusFrequencyField;
            }
            set {
                this.stimulusFrequencyField = value;
            }
        }
        
        public decimal StimulusLevel {
            get {
                return this.stimulusLevelField;
            }
            set {
                this.stimulusLevelField = value;
            }
        }
        
        public WeberPointStatus_Type PointStatus {
            get {
                return this.pointStatusField;
            }
            set {
                this.pointStatusField = value;
            }
        }
    }
}
