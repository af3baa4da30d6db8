namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class HIMSAAudiometricStandardSupplementaryData {
        
        private HIMSAAudiometricStandardSupplementaryDataInformation informationField;
        
        private System.Xml.XmlElement[] anyField;

        public HIMSAAudiometricStandardSupplementaryDataInformation Information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    }
}
