using System;

namespace QuareVel.DataExchange.Audble.Model.Version1_3 {
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Xml.Serialization.XmlType(Namespace = "http://schemas.zalrorio.com/audbleXml")]
    public class TestModelType {
        private byte versionField;
        private ProtocolType testTypeField;
        private DateTime testDateTimeField;
        private EarType earTypeField;
        private LeftTestResultType left_ResultField;
        private RightTestResultType right_ResultField;
        private string durationField;
        private string pediatricianField;
        private string medicationField;
        private string physicianField;
        private string examinerField;
        private string reasonField;
        private string referredByField;
        private string testFacilityField;
        private string commentField;
        private string otherField;
        private string conclusionField;
        private string recommendationField;
        private string interpretationField;
        private string testInfoField;
        private string locationField;
        private LocationTypeType locationTypeField;
        private string hourOffsetField;
        private string minuteOffsetField;
        private string testGroupField;
        private ExamType examTypeField;
        private string importUserField;
        private DateTime importDateField;
        private string deviceSerialNumberField;
        private string probeSerialNumberField;
        private string collectingDeviceField;
        private string transportSystemField;
        private string userText1Field;
        private string userText2Field;
        private string userText3Field;
        private string userText4Field;
        private string userText5Field;
        private DateTime userDate1Field;
        private DateTime userDate2Field;
        private DateTime userDate3Field;
        private DateTime userDate4Field;
        private DateTime userDate5Field;
        private string userMemo1Field;
        private string userMemo2Field;
        private string userMemo3Field;
        private string userMemo4Field;
        private string userMemo5Field;
        private bool userLogical1Field;
        private bool userLogical2Field;
        private bool userLogical3Field;
        private bool userLogical4Field;
        private bool userLogical5Field;
        private string audiologistField;
        private string uniqueIdField;

        public byte version {
            get { return versionField; }
            set { versionField = value; }
        }

        public ProtocolType TestType {
            get { return testTypeField; }
            set { testTypeField = value; }
        }

        public DateTime TestDateTime {
            get { return testDateTimeField; }
            set { testDateTimeField = value; }
        }

        public EarType EarType {
            get { return earTypeField; }
            set { earTypeField = value; }
        }

        public LeftTestResultType Left_Result {
            get { return left_ResultField; }
            set { left_ResultField = value; }
        }

        public RightTestResultType Right_Result {
            get { return right_ResultField; }
            set { right_ResultField = value; }
        }

        public string Duration {
            get { return durationField; }
            set { durationField = value; }
        }

        public string Pediatrician {
            get { return pediatricianField; }
            set { pediatricianField = value; }
        }

        public string Medication {
            get { return medicationField; }
            set { medicationField = value; }
        }

        public string Physician {
            get { return physicianField; }
            set { physicianField = value; }
        }

        public string Examiner {
            get { return examinerField; }
            set { examinerField = value; }
        }

        public string Reason {
            get { return reasonField; }
            set { reasonField = value; }
        }

        public string ReferredBy {
            get { return referredByField; }
            set { referredByField = value; }
        }

        public string TestFacility {
            get { return testFacilityField; }
            set { testFacilityField = value; }
        }

        public string Comment {
            get { return commentField; }
            set { commentField = value; }
        }

        public string Other {
            get { return otherField; }
            set { otherField = value; }
        }

        public string Conclusion {
            get { return conclusionField; }
            set { conclusionField = value; }
        }

        public string Recommendation {
            get { return recommendationField; }
            set { recommendationField = value; }
        }

        public string Interpretation {
            get { return interpretationField; }
            set { interpretationField = value; }
        }

        public string TestInfo {
            get { return testInfoField; }
            set { testInfoField = value; }
        }

        public string Location {
            get { return locationField; }
            set { locationField = value; }
        }

        public LocationTypeType LocationType {
            get { return locationTypeField; }
            set { locationTypeField = value; }
        }

        public string HourOffset {
            get { return hourOffsetField; }
            set { hourOffsetField = value; }
        }

        public string MinuteOffset {
            get { return minuteOffsetField; }
            set { minuteOffsetField = value; }
        }

        public string TestGroup {
            get { return testGroupField; }
            set { testGroupField = value; }
        }

        public ExamType ExamType {
            get { return examTypeField; }
            set { examTypeField = value; }
        }

        public string ImportUser {
            get { return importUserField; }
            set { importUserField = value; }
        }

        public DateTime ImportDate {
            get { return importDateField; }
            set { importDateField = value; }
        }

        public string DeviceSerialNumber {
            get { return deviceSerialNumberField; }
            set { deviceSerialNumberField = value; }
        }

        public string ProbeSerialNumber {
            get { return probeSerialNumberField; }
            set { probeSerialNumberField = value; }
        }

        public string CollectingDevice {
            get { return collectingDeviceField; }
            set { collectingDeviceField = value; }
        }

        public string TransportSystem {
            get { return transportSystemField; }
            set { transportSystemField = value; }
        }

        public string UserText1 {
            get { return userText1Field; }
            set { userText1Field = value; }
        }

        public string UserText2 {
            get { return userText2Field; }
            set { userText2Field = value; }
        }

        public string UserText3 {
            get { return userText3Field; }
            set { userText3Field = value; }
        }

        public string UserText4 {
            get { return userText4Field; }
            set { userText4Field = value; }
        }

        public string UserText5 {
            get { return userText5Field; }
            set { userText5Field = value; }
        }

        public DateTime UserDate1 {
            get { return userDate1Field; }
            set { userDate1Field = value; }
        }

        public DateTime UserDate2 {
            get { return userDate2Field; }
            set { userDate2Field = value; }
        }

        public DateTime UserDate3 {
            get { return userDate3Field; }
            set { userDate3Field = value; }
        }

        public DateTime UserDate4 {
            get { return userDate4Field; }
            set { userDate4Field = value; }
        }

        public DateTime UserDate5 {
            get { return userDate5Field; }
            set { userDate5Field = value; }
        }

        public string UserMemo1 {
            get { return userMemo1Field; }
            set { userMemo1Field = value; }
        }

        public string UserMemo2 {
            get { return userMemo2Field; }
            set { userMemo2Field = value; }
        }

        public string UserMemo3 {
            get { return userMemo3Field; }
            set { userMemo3Field = value; }
        }

        public string UserMemo4 {
            get { return userMemo4Field; }
            set { userMemo4Field = value; }
        }

        public string UserMemo5 {
            get { return userMemo5Field; }
            set { userMemo5Field = value; }
        }

        public bool UserLogical1 {
            get { return userLogical1Field; }
            set { userLogical1Field = value; }
        }

        public bool UserLogical2 {
            get { return userLogical2Field; }
            set { userLogical2Field = value; }
        }

        public bool UserLogical3 {
            get { return userLogical3Field; }
            set { userLogical3Field = value; }
        }

        public bool UserLogical4 {
            get { return userLogical4Field; }
            set { userLogical4Field = value; }
        }

        public bool UserLogical5 {
            get { return userLogical5Field; }
            set { userLogical5Field = value; }
        }

        public string Audiologist {
            get { return audiologistField; }
            set { audiologistField = value; }
        }

        public string UniqueId {
            get { return uniqueIdField; }
            set { uniqueIdField = value; }
        }
    }
}
