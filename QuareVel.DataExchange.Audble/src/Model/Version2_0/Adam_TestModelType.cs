namespace QuareVel.DataExchange.Audble.Model.Version2_0;

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.zalrorio.com/audbleXml")]
public class Adam_TestModelType {
    
    private byte versionField;
    
    private string ageField;
    
    private string ageUnitsField;
    
    private string userIdField;
    
    private string testFacilityField;
    
    private string testLocationField;
    
    private string reasonField;
    
    private string referredByField;
    
    private string physicianField;
    
    private string testInfoField;
    
    private string medicationField;
    
    private string legacyImportField;
    
    private string sedationField;
    
    private string activationField;
    
    private string resultsField;
    
    private string interpretationField;
    
    private string conclusionField;
    
    private string recommendationField;
    
    private bool analyzedField;
    
    private bool reviewedField;
    
    private bool interpretedField;
    
    private bool reportedField;
    
    private string deviceIdField;
    
    private string fileNameField;
    
    private string fileStatusField;
    
    private bool archivedField;
    
    private string archiveDiskField;
    
    private System.DateTime archiveDateField;
    
    private System.DateTime archiveTimeField;
    
    private System.DateTime startTimeField;
    
    private System.DateTime endTimeField;
    
    private string memoCombo1Field;
    
    private string memoCombo2Field;
    
    private string memoCombo3Field;
    
    private string memoCombo4Field;
    
    private string memoCombo5Field;
    
    private string memoCombo6Field;
    
    private string memoCombo7Field;
    
    private string memoCombo8Field;
    
    private string memoCombo9Field;
    
    private string memoCombo10Field;
    
    private string memoCombo11Field;
    
    private string memoCombo12Field;
    
    private string memoCombo13Field;
    
    private string memoCombo14Field;
    
    private string memoCombo15Field;
    
    private string memoCombo16Field;
    
    private ScreeningMethodType methodField;
    
    private ScreeningApplicationType applicationField;
    
    private string textCombo3Field;
    
    private string textCombo4Field;
    
    private string textCombo5Field;
    
    private string uniqueIdField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0)]
    public byte version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public string Age {
        get {
            return this.ageField;
        }
        set {
            this.ageField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public string AgeUnits {
        get {
            return this.ageUnitsField;
        }
        set {
            this.ageUnitsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public string UserId {
        get {
            return this.userIdField;
        }
        set {
            this.userIdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public string TestFacility {
        get {
            return this.testFacilityField;
        }
        set {
            this.testFacilityField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public string TestLocation {
        get {
            return this.testLocationField;
        }
        set {
            this.testLocationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=6)]
    public string Reason {
        get {
            return this.reasonField;
        }
        set {
            this.reasonField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=7)]
    public string ReferredBy {
        get {
            return this.referredByField;
        }
        set {
            this.referredByField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=8)]
    public string Physician {
        get {
            return this.physicianField;
        }
        set {
            this.physicianField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=9)]
    public string TestInfo {
        get {
            return this.testInfoField;
        }
        set {
            this.testInfoField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=10)]
    public string Medication {
        get {
            return this.medicationField;
        }
        set {
            this.medicationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=11)]
    public string LegacyImport {
        get {
            return this.legacyImportField;
        }
        set {
            this.legacyImportField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=12)]
    public string Sedation {
        get {
            return this.sedationField;
        }
        set {
            this.sedationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=13)]
    public string Activation {
        get {
            return this.activationField;
        }
        set {
            this.activationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=14)]
    public string Results {
        get {
            return this.resultsField;
        }
        set {
            this.resultsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=15)]
    public string Interpretation {
        get {
            return this.interpretationField;
        }
        set {
            this.interpretationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=16)]
    public string Conclusion {
        get {
            return this.conclusionField;
        }
        set {
            this.conclusionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=17)]
    public string Recommendation {
        get {
            return this.recommendationField;
        }
        set {
            this.recommendationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=18)]
    public bool Analyzed {
        get {
            return this.analyzedField;
        }
        set {
            this.analyzedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=19)]
    public bool Reviewed {
        get {
            return this.reviewedField;
        }
        set {
            this.reviewedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=20)]
    public bool Interpreted {
        get {
            return this.interpretedField;
        }
        set {
            this.interpretedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=21)]
    public bool Reported {
        get {
            return this.reportedField;
        }
        set {
            this.reportedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=22)]
    public string DeviceId {
        get {
            return this.deviceIdField;
        }
        set {
            this.deviceIdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=23)]
    public string FileName {
        get {
            return this.fileNameField;
        }
        set {
            this.fileNameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=24)]
    public string FileStatus {
        get {
            return this.fileStatusField;
        }
        set {
            this.fileStatusField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=25)]
    public bool Archived {
        get {
            return this.archivedField;
        }
        set {
            this.archivedField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=26)]
    public string ArchiveDisk {
        get {
            return this.archiveDiskField;
        }
        set {
            this.archiveDiskField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=27)]
    public System.DateTime ArchiveDate {
        get {
            return this.archiveDateField;
        }
        set {
            this.archiveDateField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=28)]
    public System.DateTime ArchiveTime {
        get {
            return this.archiveTimeField;
        }
        set {
            this.archiveTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=29)]
    public System.DateTime StartTime {
        get {
            return this.startTimeField;
        }
        set {
            this.startTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=30)]
    public System.DateTime EndTime {
        get {
            return this.endTimeField;
        }
        set {
            this.endTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=31)]
    public string MemoCombo1 {
        get {
            return this.memoCombo1Field;
        }
        set {
            this.memoCombo1Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=32)]
    public string MemoCombo2 {
        get {
            return this.memoCombo2Field;
        }
        set {
            this.memoCombo2Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=33)]
    public string MemoCombo3 {
        get {
            return this.memoCombo3Field;
        }
        set {
            this.memoCombo3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=34)]
    public string MemoCombo4 {
        get {
            return this.memoCombo4Field;
        }
        set {
            this.memoCombo4Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=35)]
    public string MemoCombo5 {
        get {
            return this.memoCombo5Field;
        }
        set {
            this.memoCombo5Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=36)]
    public string MemoCombo6 {
        get {
            return this.memoCombo6Field;
        }
        set {
            this.memoCombo6Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=37)]
    public string MemoCombo7 {
        get {
            return this.memoCombo7Field;
        }
        set {
            this.memoCombo7Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=38)]
    public string MemoCombo8 {
        get {
            return this.memoCombo8Field;
        }
        set {
            this.memoCombo8Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=39)]
    public string MemoCombo9 {
        get {
            return this.memoCombo9Field;
        }
        set {
            this.memoCombo9Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=40)]
    public string MemoCombo10 {
        get {
            return this.memoCombo10Field;
        }
        set {
            this.memoCombo10Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=41)]
    public string MemoCombo11 {
        get {
            return this.memoCombo11Field;
        }
        set {
            this.memoCombo11Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=42)]
    public string MemoCombo12 {
        get {
            return this.memoCombo12Field;
        }
        set {
            this.memoCombo12Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=43)]
    public string MemoCombo13 {
        get {
            return this.memoCombo13Field;
        }
        set {
            this.memoCombo13Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=44)]
    public string MemoCombo14 {
        get {
            return this.memoCombo14Field;
        }
        set {
            this.memoCombo14Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=45)]
    public string MemoCombo15 {
        get {
            return this.memoCombo15Field;
        }
        set {
            this.memoCombo15Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=46)]
    public string MemoCombo16 {
        get {
            return this.memoCombo16Field;
        }
        set {
            this.memoCombo16Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=47)]
    public ScreeningMethodType Method {
        get {
            return this.methodField;
        }
        set {
            this.methodField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=48)]
    public ScreeningApplicationType Application {
        get {
            return this.applicationField;
        }
        set {
            this.applicationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=49)]
    public string TextCombo3 {
        get {
            return this.textCombo3Field;
        }
        set {
            this.textCombo3Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=50)]
    public string TextCombo4 {
        get {
            return this.textCombo4Field;
        }
        set {
            this.textCombo4Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=51)]
    public string TextCombo5 {
        get {
            return this.textCombo5Field;
        }
        set {
            this.textCombo5Field = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=52)]
    public string UniqueId {
        get {
            return this.uniqueIdField;
        }
        set {
            this.uniqueIdField = value;
        }
    }
}
