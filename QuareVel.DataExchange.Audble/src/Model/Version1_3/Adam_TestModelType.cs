namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
  
  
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
    
    public byte version {
      get {
        return this.versionField;
      }
      set {
        this.versionField = value;
      }
    }
    
    public string Age {
      get {
        return this.ageField;
      }
      set {
        this.ageField = value;
      }
    }
    
    public string AgeUnits {
      get {
        return this.ageUnitsField;
      }
      set {
        this.ageUnitsField = value;
      }
    }
    
    public string UserId {
      get {
        return this.userIdField;
      }
      set {
        this.userIdField = value;
      }
    }
    
    public string TestFacility {
      get {
        return this.testFacilityField;
      }
      set {
        this.testFacilityField = value;
      }
    }
    
    public string TestLocation {
      get {
        return this.testLocationField;
      }
      set {
        this.testLocationField = value;
      }
    }
    
    public string Reason {
      get {
        return this.reasonField;
      }
      set {
        this.reasonField = value;
      }
    }
    
    public string ReferredBy {
      get {
        return this.referredByField;
      }
      set {
        this.referredByField = value;
      }
    }
    
    public string Physician {
      get {
        return this.physicianField;
      }
      set {
        this.physicianField = value;
      }
    }
    
    public string TestInfo {
      get {
        return this.testInfoField;
      }
      set {
        this.testInfoField = value;
      }
    }
    
    public string Medication {
      get {
        return this.medicationField;
      }
      set {
        this.medicationField = value;
      }
    }
    
    public string LegacyImport {
      get {
        return this.legacyImportField;
      }
      set {
        this.legacyImportField = value;
      }
    }
    
    public string Sedation {
      get {
        return this.sedationField;
      }
      set {
        this.sedationField = value;
      }
    }
    
    public string Activation {
      get {
        return this.activationField;
      }
      set {
        this.activationField = value;
      }
    }
    
    public string Results {
      get {
        return this.resultsField;
      }
      set {
        this.resultsField = value;
      }
    }
    
    public string Interpretation {
      get {
        return this.interpretationField;
      }
      set {
        this.interpretationField = value;
      }
    }
    
    public string Conclusion {
      get {
        return this.conclusionField;
      }
      set {
        this.conclusionField = value;
      }
    }
    
    public string Recommendation {
      get {
        return this.recommendationField;
      }
      set {
        this.recommendationField = value;
      }
    }
    
    public bool Analyzed {
      get {
        return this.analyzedField;
      }
      set {
        this.analyzedField = value;
      }
    }
    
    public bool Reviewed {
      get {
        return this.reviewedField;
      }
      set {
        this.reviewedField = value;
      }
    }
    
    public bool Interpreted {
      get {
        return this.interpretedField;
      }
      set {
        this.interpretedField = value;
      }
    }
    
    public bool Reported {
      get {
        return this.reportedField;
      }
      set {
        this.reportedField = value;
      }
    }
    
    public string DeviceId {
      get {
        return this.deviceIdField;
      }
      set {
        this.deviceIdField = value;
      }
    }
    
    public string FileName {
      get {
        return this.fileNameField;
      }
      set {
        this.fileNameField = value;
      }
    }
    
    public string FileStatus {
      get {
        return this.fileStatusField;
      }
      set {
        this.fileStatusField = value;
      }
    }
    
    public bool Archived {
      get {
        return this.archivedField;
      }
      set {
        this.archivedField = value;
      }
    }
    
    public string ArchiveDisk {
      get {
        return this.archiveDiskField;
      }
      set {
        this.archiveDiskField = value;
      }
    }
    
    public System.DateTime ArchiveDate {
      get {
        return this.archiveDateField;
      }
      set {
        this.archiveDateField = value;
      }
    }
    
    public System.DateTime ArchiveTime {
      get {
        return this.archiveTimeField;
      }
      set {
        this.archiveTimeField = value;
      }
    }
    
    public System.DateTime StartTime {
      get {
        return this.startTimeField;
      }
      set {
        this.startTimeField = value;
      }
    }
    
    public System.DateTime EndTime {
      get {
        return this.endTimeField;
      }
      set {
        this.endTimeField = value;
      }
    }
    
    public string MemoCombo1 {
      get {
        return this.memoCombo1Field;
      }
      set {
        this.memoCombo1Field = value;
      }
    }
    
    public string MemoCombo2 {
      get {
        return this.memoCombo2Field;
      }
      set {
        this.memoCombo2Field = value;
      }
    }
    
    public string MemoCombo3 {
      get {
        return this.memoCombo3Field;
      }
      set {
        this.memoCombo3Field = value;
      }
    }
    
    public string MemoCombo4 {
      get {
        return this.memoCombo4Field;
      }
      set {
        this.memoCombo4Field = value;
      }
    }
    
    public string MemoCombo5 {
      get {
        return this.memoCombo5Field;
      }
      set {
        this.memoCombo5Field = value;
      }
    }
    
    public string MemoCombo6 {
      get {
        return this.memoCombo6Field;
      }
      set {
        this.memoCombo6Field = value;
      }
    }
    
    public string MemoCombo7 {
      get {
        return this.memoCombo7Field;
      }
      set {
        this.memoCombo7Field = value;
      }
    }
    
    public string MemoCombo8 {
      get {
        return this.memoCombo8Field;
      }
      set {
        this.memoCombo8Field = value;
      }
    }
    
    public string MemoCombo9 {
      get {
        return this.memoCombo9Field;
      }
      set {
        this.memoCombo9Field = value;
      }
    }
    
    public string MemoCombo10 {
      get {
        return this.memoCombo10Field;
      }
      set {
        this.memoCombo10Field = value;
      }
    }
    
    public string MemoCombo11 {
      get {
        return this.memoCombo11Field;
      }
      set {
        this.memoCombo11Field = value;
      }
    }
    
    public string MemoCombo12 {
      get {
        return this.memoCombo12Field;
      }
      set {
        this.memoCombo12Field = value;
      }
    }
    
    public string MemoCombo13 {
      get {
        return this.memoCombo13Field;
      }
      set {
        this.memoCombo13Field = value;
      }
    }
    
    public string MemoCombo14 {
      get {
        return this.memoCombo14Field;
      }
      set {
        this.memoCombo14Field = value;
      }
    }
    
    public string MemoCombo15 {
      get {
        return this.memoCombo15Field;
      }
      set {
        this.memoCombo15Field = value;
      }
    }
    
    public string MemoCombo16 {
      get {
        return this.memoCombo16Field;
      }
      set {
        this.memoCombo16Field = value;
      }
    }
    
    public ScreeningMethodType Method {
      get {
        return this.methodField;
      }
      set {
        this.methodField = value;
      }
    }
    
    public ScreeningApplicationType Application {
      get {
        return this.applicationField;
      }
      set {
        this.applicationField = value;
      }
    }
    
    public string TextCombo3 {
      get {
        return this.textCombo3Field;
      }
      set {
        this.textCombo3Field = value;
      }
    }
    
    public string TextCombo4 {
      get {
        return this.textCombo4Field;
      }
      set {
        this.textCombo4Field = value;
      }
    }
    
    public string TextCombo5 {
      get {
        return this.textCombo5Field;
      }
      set {
        this.textCombo5Field = value;
      }
    }
    
    public string UniqueId {
      get {
        return this.uniqueIdField;
      }
      set {
        this.uniqueIdField = value;
      }
    }
  }
}
