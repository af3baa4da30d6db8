using System;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.PatientManagement
{
	using DataExchange.Model;
	using DataExchange.Model.Attribute;
	using FlashData;

	/// <summary>
	/// Patient record on the device
	/// </summary>
	[DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, (UInt16)FlashDataRecordIdentifier.PatientRecord)]
	public class PatientFlashRecord : FlashDataRecord
	{
		/// <summary>
		///		WHO Medical Record / case id
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientRecordNumber, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MedicalRecordNumber { get; set; }

		/// <summary>
		///		Hospital Id / Surgery Id
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.HospitalId, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string HospitalId { get; set; }

		/// <summary>
		///		Patient Protocol Settings
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientProtocol, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? PatientProtocol
		{
			// Carried as a single unsigned byte on the device, so only 0 to 255 fit even though
			// the property is an int; null means the field was not present.
			get;
			set;
		}

		/// <summary>
		///		Baby unter NICU betrachtung
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.NicuState, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? NicuStatus
		{
			// Stored as an unsigned byte like the other flags here, so values above 255 cannot be
			// written to the device; null leaves the field unset.
			get;
			set;
		}

		/// <summary>
		///		consent given flag
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.ConsentState, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? ConsentState
		{
			// A general consent byte that sits apart from ScreeningConsent and TrackingConsent
			// further down, each with its own device field number.
			get;
			set;
		}

		/// <summary>
		///		Patient date of birth
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientDateOfBirth, DataExchangeDataType = DataExchangeDataType.DateTime)]
		public DateTime? DateOfBirth { get; set; }

		/// <summary>
		///		Patient time of birth in lowest flash timebase 
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_TURK_CONSENT, DataExchangeDataType = DataExchangeDataType.DateTime)]
		public DateTime? TimeOfBirth { get; set; }

		/// <summary>
		///		first name of the patient
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientForename, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Forename { get; set; }

		/// <summary>
		///		last name of the patient
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientSurname, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Surname { get; set; }

		/// <summary>
		///		Gender of the patient
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientGender, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? Gender
		{
			// One unsigned byte on the device; the int type is wider than the field, so values
			// must stay within 0 to 255.
			get;
			set;
		}

		/// <summary>
		///		patient height
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientHeight, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Height { get; set; }

		/// <summary>
		///		patient weight
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientWeight, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Weight { get; set; }

		/// <summary>
		///		the birth location (street and number)
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientBirthLocation, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string BirthLocation
		{
			// Limited to 80 characters like the other address and name strings in this record.
			get; set;
		}

		/// <summary>
		///		title of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientTitle, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Title { get; set; }

		/// <summary>
		///		the initial of the patient
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientInitial, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Initial { get; set; }

		/// <summary>
		///		Also Known As alias of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientAlsoKnownAs, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string AlsoKnownAs
		{
			// Limited to 80 characters on the device.
			get;
			set;
		}

		/// <summary>
		///		gestational age of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_GESTATIONAL_AGE, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public ushort? GestationalAge
		{
			// Tagged as an unsigned byte although the property is a ushort, so only 0 to 255
			// survive the exchange.
			get;
			set;
		}

		/// <summary>
		///		E-mail address of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientEMail, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Email
		{
			// Limited to 80 characters on the device.
			get;
			set;
		}

		/// <summary>
		///		address line 1 of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientAddress1, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Address1
		{
			get;
			set;
		}

		/// <summary>
		///		zip code of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientZipCode, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string ZipCode
		{
			get;
			set;
		}

		/// <summary>
		///		city name of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientCity, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string City
		{
			get;
			set;
		}

		/// <summary>
		///		state name of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientState, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string State
		{
			get;
			set;
		}

		/// <summary>
		///		landline number of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientPhone, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Phone
		{
			get;
			set;
		}

		/// <summary>
		///		cell number of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.PatientCellPhone, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string Cellphone
		{
			get;
			set;
		}

		/// <summary>
		///		Race Type of the patient.
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_RACE, DataExchangeDataType = DataExchangeDataType.Guid)]
		public Guid? RaceType
		{
			// Exchanged as a Guid, not a byte code, so the race type is an identifier rather than
			// an index; null means no value was stored.
			get;
			set;
		}

		/// <summary>
		///		mother's first name
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherForename, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MotherForename
		{
			get;
			set;
		}

		/// <summary>
		///		mother's last name
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherSurname, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MotherSurname
		{
			get;
			set;
		}

		/// <summary>
		///		mother's street
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherStreet, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MotherStreet
		{
			get;
			set;
		}

		/// <summary>
		///		mother's zip
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherZip, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MotherZip
		{
			get;
			set;
		}

		/// <summary>
		///		mother's city
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherCity, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MotherCity
		{
			get;
			set;
		}

		/// <summary>
		///		mother's phone
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherPhone, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string MotherPhone
		{
			get;
			set;
		}

		/// <summary>
		///		mother's Date of Birth
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.MotherDateOfBirth, DataExchangeDataType = DataExchangeDataType.DateTime)]
		public DateTime? MotherDoB { get; set; }

		/// <summary>
		///		Id of the Mother
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_MOTHER_ID, DataExchangeDataType = DataExchangeDataType.String)]
		public string MotherId
		{
			// Unlike the mother's name and address fields, this string has no MaxLength on its
			// column.
			get;
			set;
		}

		/// <summary>
		///		The social security number of the mother (Bulgaria)
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_MOTHER_COMMON_ID, DataExchangeDataType = DataExchangeDataType.String)]
		public string MotherSocialSecurityNumber
		{
			// Like MotherId, this string has no MaxLength on its column.
			get;
			set;
		}

		/// <summary>
		///		carer's first name
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.CaregiverForename, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string CarerForename { get; set; }

		/// <summary>
		///		carer's last name
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.CaregiverSurname, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string CarerSurname { get; set; }

		/// <summary>
		///		screening consent given flag
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.ScreeningConsent, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? ScreeningConsent { get; set; }

		/// <summary>
		///		consent given flag
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.TrackingConsent, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? TrackingConsent { get; set; }

		/// <summary>
		///		patient risk states
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.RiskIndicatorSummary, DataExchangeDataType = DataExchangeDataType.String, MaxLength = 80)]
		public string RiskFactorSummary { get; set; }

		/// <summary>
		///		is tracking patient flag
		/// </summary>
		[DataExchangeColumn(Identifier = UniqueFieldNumber.IsTrackingPatient, DataExchangeDataType = DataExchangeDataType.UInt8)]
		public int? IsTrackingPatient { get; set; }


        /// <summary>
        /// The numbering is shifted: FreeText1 maps to device field FREE_TEXT0, and each later
        /// property maps one below its own number. Renumbering either side changes which device
        /// field is read.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_FREE_TEXT0, DataExchangeDataType = DataExchangeDataType.String)]
        public string FreeText1 { get; set; }

        /// <summary>
        /// Maps to device field FREE_TEXT1.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_FREE_TEXT1, DataExchangeDataType = DataExchangeDataType.String)]
        public string FreeText2 { get; set; }

        /// <summary>
        /// Maps to device field FREE_TEXT2.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_FREE_TEXT2, DataExchangeDataType = DataExchangeDataType.String)]
        public string FreeText3 { get; set; }

        /// <summary>
        /// Maps to device field FREE_TEXT3.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_FREE_TEXT3, DataExchangeDataType = DataExchangeDataType.String)]
        public string FreeText4 { get; set; }

        /// <summary>
        /// Referred to an audiologist (finding an Audiologist from one of our partners)
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_AUDIOLOGY_REFERRAL, DataExchangeDataType = DataExchangeDataType.UInt8)]
        public int? IsAudiologyReferral
        {
            // One unsigned byte on the device used as a flag; null means the field was not
            // present.
            get;
            set;
        }

        /// <summary>
        /// Referral from an OAE test ASSI, BOA, MAGIC, REM, TEOAE 
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_REFERRAL_FROM, DataExchangeDataType = DataExchangeDataType.String)]
        public string ReferralFrom
        {
            // Free text without a MaxLength on its column.
            get;
            set;
        }

        /// <summary>
        /// Referral to audiologist at clinic.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_REFERRAL_TO, DataExchangeDataType = DataExchangeDataType.String)]
        public string ReferralTo
        {
            get;
            set;
        }

        /// <summary>
        /// Date of the referral.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_REFERRAL_DATE, DataExchangeDataType = DataExchangeDataType.Date)]
        public DateTime? ReferralDate
        {
            // Tagged as Date rather than DateTime, unlike the birth fields, so only the date part
            // is exchanged.
            get;
            set;
        }
        
        /// <summary>
        /// Phone number for the referral.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UFN_PAT_REFERRAL_PHONE, DataExchangeDataType = DataExchangeDataType.String)]
        public string ReferralPhone
        {
            // No MaxLength is set on this column, unlike Phone and Cellphone.
            get;
            set;
        }
    }
}
