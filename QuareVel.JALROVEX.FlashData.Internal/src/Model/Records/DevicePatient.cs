/*
 * Holds one patient's identity, personal, address, contact, mother, caregiver and consent values
 * as a flat record that the data exchange layer maps onto instrument record 28928. Each
 * auto-property carries a DataExchangeColumn attribute that names the system, the field identifier
 * and the wire data type. The attribute, not the property name, carries the field identifier, and
 * several property names differ from their identifier names. Strings are declared as String with
 * an 80 character limit, codes and flags as Int32, and dates as nullable DateTime. The class has
 * no logic of its own: values are assigned and read directly, and it shares no state beyond what
 * FlashDataRecord provides.
 */
using System;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
  // Client data type
  [DataExchangeRecord(DataExchangeSystem.Type1077Instrument, (ushort)28928)]
  internal class DevicePatient : FlashDataRecord
  {
    /// <summary>
    /// Plain auto-property with no checks, so null, empty or strings longer than the 80 characters
    /// declared in the attribute are stored as given. The limit lives only in the attribute
    /// metadata.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem  = DataExchangeSystem.Type1077Instrument,
        Identifier          = UniqueFieldNumbers.PatientRecordNumber, // 28929
        DataExchangeDataType= DataExchangeDataType.String,
        MaxLength           = 80)]
    public string MedicalRecordNumber
    {
      get;
      set;
    }

    /// <summary>
    /// The field identifier here is far from the ones around it, so the order of declarations in
    /// this class does not follow identifier order. Find a field by its identifier, not by its
    /// position.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.HospitalId, // 28982
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string HospitalId
    {
      get;
      set;
    }

    /// <summary>
    /// The property is named Status but maps to the NicuState identifier. Being a non-nullable int,
    /// it reads 0 when never set, so a stored 0 and an unset value look the same in this class.
    /// </summary>
    [DataExchangeColumn(
    DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
    Identifier           = UniqueFieldNumbers.NicuState, // 28960
    DataExchangeDataType = DataExchangeDataType.Int32)]
    public int NicuStatus
    {
      get;
      set;
    }

    /// <summary>
    /// Raw Int32 code with the same default of 0 when unset. This class keeps the number only and
    /// maps no code to a meaning.
    /// </summary>
    [DataExchangeColumn(
    DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
    Identifier           = UniqueFieldNumbers.ConsentState, // 28961
    DataExchangeDataType = DataExchangeDataType.Int32)]
    public int ConsentState
    {
      get;
      set;
    }

    /// <summary>
    /// Nullable, so a patient without a birth date keeps null instead of a default DateTime.
    /// DateTime columns declare no MaxLength.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientDateOfBirth,// 28930
        DataExchangeDataType = DataExchangeDataType.DateTime)]
    public DateTime? DateOfBirth
    {
      get;
      set;
    }

    /// <summary>
    /// Forename and Surname are separate 80 character strings, and nothing here joins them into one
    /// name.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientForename, // 28931
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Forename
    {
      get;
      set;
    }


    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientSurname, // 28933
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Surname
    {
      get;
      set;
    }

    /// <summary>
    /// Gender is stored as an Int32 code, not as text, so any translation to a label happens
    /// outside this record.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientGender,  // 28934
        DataExchangeDataType = DataExchangeDataType.Int32)]
    public int Gender
    {
      get;
      set;
    }

    /// <summary>
    /// Height is carried as text rather than a number, so its units and format are whatever the
    /// string holds. Nothing in this class parses or validates it.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientHeight, // 28935
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Height
    {
      get;
      set;
    }

    /// <summary>
    /// Weight is text for the same reason as Height: no numeric conversion happens here.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientWeight, // 28936
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Weight
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientBirthLocation,// 28937
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string BirthLocation
    {
      get;
      set;
    }

    /// <summary>
    /// A free string limited to 80 characters by declaration. No code format is enforced by this
    /// property.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientLanguageCode, // 28938
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string LanguageCode
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientNationality,// 28939
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Nationality
    {
      get;
      set;
    }


    /// <summary>
    /// Title, Initial and AlsoKnownAs are independent strings. Setting one does not derive or clear
    /// another.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientTitle,  // 28940
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Title
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientInitial, // 28941
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Initial
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientAlsoKnownAs,  // 28942
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string AlsoKnownAs
    {
      get;
      set;
    }

    /// <summary>
    /// Stored as a string, so separators and leading zeros survive unchanged.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientSocialSecurityNumber,  // 28943
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string SocialSecurityNumber
    {
      get;
      set;
    }

    /// <summary>
    /// Two separate e-mail slots, each with its own identifier. Neither one is treated as primary
    /// by this class.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientEMail1, // 28944
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string EMail1
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientEMail2, // 28945
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string EMail2
    {
      get;
      set;
    }

    /// <summary>
    /// Address1 and Address2 are two free-text lines that are stored independently.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientAddress1, // 28948
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Address1
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientAddress2, // 28949
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Address2
    {
      get;
      set;
    }

    /// <summary>
    /// As a string, the zip code keeps leading zeros and letters that a numeric type would lose.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientZipCode, // 28950
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string ZipCode
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientCity, // 28951
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string City
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientState,  // 28952
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string State
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientCountry,  // 28953
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Country
    {
      get;
      set;
    }

    /// <summary>
    /// Phone, Cellphone and Fax are text, so formatting characters such as spaces or a plus sign
    /// are kept.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientPhone,  // 28954
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Phone
    {
      get;
      set;
    }

    /// <summary>
    /// The property is spelled Cellphone, while the identifier is PatientCellPhone. The mapping
    /// relies on the identifier, so renaming the property does not change the field.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientCellPhone, // 28955
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Cellphone
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.PatientFax, // 28956
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string Fax
    {
      get;
      set;
    }

    /// <summary>
    /// The mother's name fields and her street, zip, city and phone use identifiers from separate
    /// runs. A new mother field therefore needs its own identifier from UniqueFieldNumbers, not one
    /// inferred from its position here.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherForename, // 28963
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string MotherForename
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherSurname, // 28964
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string MotherSurname
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherStreet, // 28983
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string MotherStreet
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherZip, // 28984
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string MotherZip
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherCity, // 28985
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string MotherCity
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherPhone, // 28986
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string MotherPhone
    {
      get;
      set;
    }

    /// <summary>
    /// Abbreviated property name for the MotherDateOfBirth identifier. It is nullable like
    /// DateOfBirth, so a missing date stays null.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.MotherDateOfBirth, // 28990
        DataExchangeDataType = DataExchangeDataType.DateTime)]
    public DateTime? MotherDoB
    {
      get;
      set;
    }

    /// <summary>
    /// The Carer properties map to the Caregiver identifiers, so searches by either name must
    /// account for both spellings.
    /// </summary>
    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.CaregiverForename,    // 28965
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string CarerForename
    {
      get;
      set;
    }

    [DataExchangeColumn(
        DataExchangeSystem   = DataExchangeSystem.Type1077Instrument,
        Identifier           = UniqueFieldNumbers.CaregiverSurname,     // 28966
        DataExchangeDataType = DataExchangeDataType.String,
        MaxLength            = 80)]
    public string CarerSurname
    {
      get;
      set;
    }

    /// <summary>
    /// This is a separate consent value from ConsentState, with its own identifier. Updating one
    /// does not touch the other.
    /// </summary>
    [DataExchangeColumn(
      DataExchangeSystem    = DataExchangeSystem.Type1077Instrument,
      Identifier            = UniqueFieldNumbers.ScreeningConsent,  // 28987
      DataExchangeDataType  = DataExchangeDataType.Int32)]
    public int ScreeningConsent
    {
      get;
      set;
    }

    /// <summary>
    /// Int32 code that defaults to 0 when unset, the same as the other consent fields.
    /// </summary>
    [DataExchangeColumn(
      DataExchangeSystem    = DataExchangeSystem.Type1077Instrument,
      Identifier            = UniqueFieldNumbers.TrackingConsent,  // 28989
      DataExchangeDataType  = DataExchangeDataType.Int32)]
    public int TrackingConsent
    {
      get;
      set;
    }

    /// <summary>
    /// The property is named RiskFactorSummary but maps to RiskIndicatorSummary. It holds one
    /// string of up to 80 characters, not a structured list.
    /// </summary>
    [DataExchangeColumn(
      DataExchangeSystem    = DataExchangeSystem.Type1077Instrument,
      Identifier            = UniqueFieldNumbers.RiskIndicatorSummary,  // 28980
      DataExchangeDataType  = DataExchangeDataType.String,
      MaxLength             = 80)]
    public string RiskFactorSummary
    {
      get;
      set;
    }

    /// <summary>
    /// Typed Int32 rather than bool, so the record keeps whatever integer the field carries instead
    /// of collapsing it to true or false.
    /// </summary>
    [DataExchangeColumn(
      DataExchangeSystem    = DataExchangeSystem.Type1077Instrument,
      Identifier = UniqueFieldNumbers.IsTrackingPatient,  // 29183
      DataExchangeDataType  = DataExchangeDataType.Int32)]
    public int IsTrackingPatient
    {
      get;
      set;
    }


  }
}
