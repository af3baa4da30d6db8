namespace QuareVel.Connectivity.Noah.Model.NoahAudiogram {

    
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1590.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/Audiogram/502")]
    public class MeasurementNotes_Type {
        
        private string audiometerMakeModelField;
        
        private string audiometerSerialNumberField;
        
        private System.DateTime audiometerLastCalibrationField;
        
        private bool audiometerLastCalibrationFieldSpecified;
        
        private string testMethodField;
        
        private string testReliabilityField;
        
        private Ear_Type isDeafField;
        
        private bool isDeafFieldSpecified;
        
        public string AudiometerMakeModel {
            get {
                return this.audiometerMakeModelField;
            }
            set {
                this.audiometerMakeModelField = value;
            }
        }
        
        public string AudiometerSerialNumber {
            get {
                return this.audiometerSerialNumberField;
            }
            set {
                this.audiometerSerialNumberField = value;
            }
        }
        
        public System.DateTime AudiometerLastCalibration {
            get {
                return this.audiometerLastCalibrationField;
            }
            set {
                this.audiometerLastCalibrationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AudiometerLastCalibrationSpecified {
            get {
                return this.audiometerLastCalibrationFieldSpecified;
            }
            set {
                this.audiometerLastCalibrationFieldSpecified = value;
            }
        }
        
        public string TestMethod {
            get {
                return this.testMethodField;
            }
            set {
                this.testMethodField = value;
            }
        }
        
        public string TestReliability {
            get {
                return this.testReliabilityField;
            }
            set {
                this.testReliabilityField = value;
            }
        }
        
        public Ear_Type IsDeaf {
            get {
                return this.isDeafField;
            }
            set {
                this.isDeafField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDeafSpecified {
            get {
                return this.isDeafFieldSpecified;
            }
            set {
                this.isDeafFieldSpecified = value;
            }
        }
    }
}
