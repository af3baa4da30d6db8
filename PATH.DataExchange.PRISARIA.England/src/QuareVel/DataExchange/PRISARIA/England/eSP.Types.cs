/*
 * Defines the shapes of the eSP XML messages. Test result uploads carry, per result, a screener,
 * equipment, a location and a patient with risk factors and tests. The sync request is answered
 * with users, risk factors, devices and facilities, and each upload gets an acknowledgement.
 * Optional values rely on ShouldSerialize methods, which XmlSerializer finds by property name, to
 * keep unset nullables and default dates out of the output.
 */
using System;
using System.Xml.Serialization;

// The eSP messages exchanged with the S4H service, for the XmlSerializer. The test result
// messages use the namespace of the enums beside this file; the sync messages and the
// acknowledgement have none (eSPSyncAllRequest.xsd and eSPSyncAllResponse.xsd in Model).
namespace QuareVel.DataExchange.PRISARIA.England {

    /// <summary>Test results sent with uploadData.</summary>
    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    [XmlRoot("eSPTestResults", Namespace = EspNamespaces.TestResults, IsNullable = false)]
    public class eSPTestResults {
        /// <summary>
        /// XmlElement on an array writes each result as a repeated eSPTestResult element directly
        /// under the root, with no wrapper element.
        /// </summary>
        [XmlElement("eSPTestResult")]
        public eSPTestResultType[] eSPTestResult { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class eSPTestResultType {
        public string MessageRef { get; set; }
        public ScreenerType Screener { get; set; }
        public EquipmentType Equipment { get; set; }
        public TestLocationType TestLocation { get; set; }
        public PatientType Patient { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class ScreenerType {
        /// <summary>
        /// An int here, while the sync response's UserDetails.espUserID is a string, so a value
        /// taken from sync data must be parsed.
        /// </summary>
        public int espUserID { get; set; }
        public string ScreenerId { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class EquipmentType {
        /// <summary>
        /// Likewise an int, whereas DeviceDetails.espDeviceCode arrives as a string.
        /// </summary>
        public int espDeviceCode { get; set; }
        public string ProbeId { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class TestLocationType {
        public string SiteCode { get; set; }
        public string FacilityId { get; set; }
        public FacilityLocationType? FacilityLocation { get; set; }
        /// <summary>
        /// The method must stay named ShouldSerialize plus the property name. If either is renamed
        /// alone, the serializer no longer finds it and writes the element even when null.
        /// </summary>
        public bool ShouldSerializeFacilityLocation() => FacilityLocation.HasValue;
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class PatientType {
        public string NHSNumber { get; set; }
        public string HospitalNumber { get; set; }
        public string Surname { get; set; }
        public string Forename { get; set; }
        /// <summary>
        /// The date data type writes only the calendar date; any time of day is dropped.
        /// </summary>
        [XmlElement(DataType = "date")]
        public DateTime DateOfBirth { get; set; }
        /// <summary>
        /// DateTime's default counts as no birth date and leaves the element out.
        /// CreateS4HPatientTypeRecord maps a missing birth date to exactly that default.
        /// </summary>
        public bool ShouldSerializeDateOfBirth() => DateOfBirth != default;
        public ConsentType? Consent { get; set; }
        public bool ShouldSerializeConsent() => Consent.HasValue;
        public YesNoType? NICU { get; set; }
        public bool ShouldSerializeNICU() => NICU.HasValue;
        /// <summary>
        /// Written as a RiskFactors wrapper holding RiskFactor items. A null array leaves the
        /// wrapper out, and IsNullable false keeps null items from being written as nil elements.
        /// </summary>
        [XmlArrayItem("RiskFactor", IsNullable = false)]
        public PatientRiskFactorType[] RiskFactors { get; set; }
        /// <summary>
        /// Unlike RiskFactors, tests are repeated Test elements directly inside Patient, with no
        /// wrapper.
        /// </summary>
        [XmlElement("Test")]
        public TestType[] Tests { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class PatientRiskFactorType {
        public string RiskFactorId { get; set; }
        public YesNoType Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = EspNamespaces.TestResults)]
    public class TestType {
        public string TestId { get; set; }
        /// <summary>
        /// C# forbids a member named like its enclosing type, so TestType1 is mapped back to the
        /// element name TestType.
        /// </summary>
        [XmlElement("TestType")]
        public TestTypeType? TestType1 { get; set; }
        public bool ShouldSerializeTestType1() => TestType1.HasValue;
        public EarType? Ear { get; set; }
        public bool ShouldSerializeEar() => Ear.HasValue;
        public DateTime StartDate { get; set; }
        public bool ShouldSerializeStartDate() => StartDate != default;
        /// <summary>
        /// EndDate has no ShouldSerialize method, so unlike StartDate it is written even when left
        /// at its default.
        /// </summary>
        public DateTime EndDate { get; set; }
        public string Duration { get; set; }
        public TestTypeTestOutcome? TestOutcome { get; set; }
        public bool ShouldSerializeTestOutcome() => TestOutcome.HasValue;
        /// <summary>
        /// The image bytes travel as base64 text inside the element.
        /// </summary>
        [XmlElement(DataType = "base64Binary")]
        public byte[] TestImageArray { get; set; }
    }

    /// <summary>The sync request sent with downloadSyncData.</summary>
    [Serializable]
    [XmlRoot("espSyncAllRequest", Namespace = "", IsNullable = false)]
    public class espSyncAllRequest {
        public string MessageRef { get; set; }
        public string ManufacturerID { get; set; }
        public string SiteCode { get; set; }
    }

    /// <summary>The configuration that downloadSyncData answers with.</summary>
    [Serializable]
    [XmlRoot("espSyncAllResponse", Namespace = "", IsNullable = false)]
    public class espSyncAllResponse {
        public string MessageRef { get; set; }
        /// <summary>
        /// Not nullable, so a response lacking this element reads back as DateTime's default.
        /// </summary>
        public DateTime MessageDateTime { get; set; }
        /// <summary>
        /// Compare with Command.RequestOk to tell a passing response from the others.
        /// </summary>
        public RequestResult RequestResult { get; set; }
        public string FailureReason { get; set; }
        /// <summary>
        /// Each list arrives as a wrapper element, DeviceUsers here, holding one User element per
        /// entry. The other three lists follow the same pattern with their own item names.
        /// </summary>
        [XmlArrayItem("User", IsNullable = false)]
        public UserDetails[] DeviceUsers { get; set; }
        [XmlArrayItem("RiskFactor", IsNullable = false)]
        public RiskFactor[] RiskFactors { get; set; }
        [XmlArrayItem("Device", IsNullable = false)]
        public DeviceDetails[] ScreeningDevices { get; set; }
        [XmlArrayItem("Facility", IsNullable = false)]
        public FacilityDetails[] SiteFacilityData { get; set; }
    }

    /// <summary>
    /// AnonymousType leaves this type unnamed in the schema; its element name comes from the
    /// XmlArrayItem that uses it.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "")]
    public class UserDetails {
        public string espUserID { get; set; }
        public string ScreenerId { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "")]
    public class RiskFactor {
        public string RiskFactorId { get; set; }
        public string RiskFactorValue { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "")]
    public class DeviceDetails {
        public string espDeviceCode { get; set; }
        public string DeviceName { get; set; }
        public string SerialNumber { get; set; }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "")]
    public class FacilityDetails {
        public string FacilityID { get; set; }
        public string FacilityName { get; set; }
        public string FacilityType { get; set; }
    }

    /// <summary>The answer of uploadData to one test result message.</summary>
    [Serializable]
    [XmlRoot("espAcknowledgement", Namespace = "", IsNullable = false)]
    public class espAcknowledgement {
        public string MessageRef { get; set; }
        public EspAcknowledgementStatus ResultStatus { get; set; }
        public string FailureDetails { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "")]
    public enum EspAcknowledgementStatus {
        /// <summary>
        /// XmlSerializer writes and reads enum members by name, so these lowercase names are the
        /// exact text of ResultStatus.
        /// </summary>
        complete,
        failed,
    }

    /// <summary>The request results of a sync response.</summary>
    public static class Command {
        public const RequestResult RequestOk = RequestResult.pass;
    }

    public static class EspNamespaces {
        /// <summary>
        /// Every test result type above takes its namespace from this constant, so changing it
        /// moves the whole upload message into another namespace.
        /// </summary>
        public const string TestResults = "http://tempuri.org/XMLSchema.xsd";
    }
}
