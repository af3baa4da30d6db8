namespace QuareVel.Dto.PatientManagement
{
    /// <summary>
    /// A data transfer object definition for a device specific patient entry.
    /// </summary>
    public class DtoDevicePatient
    {
        /// <summary>
        /// The unique patient id.
        /// </summary>
        public Guid Id { get; set; }

        #region Demographic Data
        /// <summary>
        /// <para lang="de">Patientenchart Nummer</para>
        /// <para lang="en">Patient chart number</para>
        /// </summary>
        public string MedicalRecordNumber { get; set; }

        /// <summary>
        /// Hospital identifier kept as free text next to the chart number.
        /// </summary>
        public string HospitalId { get; set; }

        /// <summary>
        /// The patients gestational age in weeks.
        /// </summary>
        public int? GestationalAge { get; set; }

        /// <summary>
        /// Nicu status of the patient.
        /// </summary>
        public int? NicuStatus { get; set; }

        /// <summary>
        /// <para lang="de">Der zugeordnete Patientenprotokoll</para>
        /// <para lang="en">The assigned patient protocol</para>
        /// </summary>
        public int? PatientProtocol { get; set; }

        /// <summary>
        /// The consent state of the patient.
        /// </summary>
        public int? ConsentState { get; set; }

        /// <summary>
        /// The consent state of screening.
        /// </summary>
        public int? ScreeningConsent { get; set; }

        /// <summary>
        /// The consent state of tracking.
        /// </summary>
        public int? TrackingConsent { get; set; }

        /// <summary>
        /// <para lang="de">Wird verwendet, um zu kennzeichnen, ob diese Online-Patient ist speziell für ein Nachverfolgungsprogramm erstellt.</para>
        /// </summary>
        public int? IsTrackingPatient { get; set; }

        /// <summary>
        /// The patients date of birth.
        /// </summary>
        public DateTime? DateOfBirth { get; set; }

        /// <summary>
        /// Name parts and alias are free text with no format imposed here.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// The patients forenames.
        /// </summary>
        public string Forename { get; set; }

        /// <summary>
        /// Middle initial or similar short form of the forename.
        /// </summary>
        public string Initial { get; set; }

        /// <summary>
        /// The patients surname.
        /// </summary>
        public string Surname { get; set; }

        /// <summary>
        /// Alternative name the patient is also known as.
        /// </summary>
        public string AlsoKnownAs { get; set; }

        /// <summary>
        /// The patients gender.
        /// </summary>
        public short? Gender { get; set; }

        /// <summary>
        /// The patients height in cm.
        /// </summary>
        public string Height { get; set; }

        /// <summary>
        /// The patients weight in kg.
        /// </summary>
        public string Weight { get; set; }

        /// <summary>
        /// The race the patient belongs to.
        /// </summary>
        public Guid? RaceTypeId { get; set; }
        #endregion

        #region Working list properties
        /// <summary>
        /// <para lang="de">Flag bestimmt, ob die Arbeitsliste Zustand Patient markiert ist.</para>
        /// <para lang="en">Flag determines if the working list state of patient is marked.</para>
        /// </summary>
        public bool? IsOnWorkingList { get; set; }

        /// <summary>
        /// The time stamp on which the working list state has been changed for the last time.
        /// </summary>
        public DateTime? WorkListChangeTimestamp { get; set; }

        /// <summary>
        /// The reason of change to the working list state of the patient.
        /// </summary>
        public int? WorkListStateChangeReason { get; set; }

        /// <summary>
        /// The id of the user account that is responsible of the last working list state change regarding the patient.
        /// </summary>
        public Guid? WorkListChangeUserId { get; set; }
        #endregion

        #region Risk indicators
        /// <summary>
        /// Calculated overall risk indicator value of all reported risk indicator.
        /// </summary>
        public short OverallRiskIndicator { get; set; }
        #endregion

        #region Mother Information
        /// <summary>
        /// <para lang="de">Geburtsort.</para>
        /// <para lang="en">Place of birth.</para>
        /// </summary>
        public string BirthLocation { get; set; }

        /// <summary>
        /// The mother and carer blocks are flat text fields, one per contact detail, so a device
        /// record carries them without separate contact objects.
        /// </summary>
        public string MotherForename { get; set; }

        public string MotherSurname { get; set; }

        /// <summary>
        /// Mother date of birth is optional, just like the patient's.
        /// </summary>
        public DateTime? MotherDoB { get; set; }

        /// <summary>
        /// Mother identifier stored as text, separate from her social security number.
        /// </summary>
        public string MotherId { get; set; }

        public string MotherSocialSecurityNumber { get; set; }

        /// <summary>
        /// Language code as text; no format is enforced here.
        /// </summary>
        public string MotherLanguageCode { get; set; }

        public string MotherNationality { get; set; }

        /// <summary>
        /// <para lang="de">Strasse und Hausnummer</para>
        /// <para lang="en">Street and house number</para>
        /// </summary>
        public string MotherStreet { get; set; }

        /// <summary>
        /// Postal code kept as text so leading zeros and letters are preserved.
        /// </summary>
        public string MotherZip { get; set; }

        public string MotherCity { get; set; }

        public string MotherState { get; set; }

        public string MotherCountry { get; set; }

        /// <summary>
        /// Each phone, fax and e-mail field is independent and may be null.
        /// </summary>
        public string MotherPhone { get; set; }

        public string MotherCellphone { get; set; }

        public string MotherFax { get; set; }

        /// <summary>
        /// Two e-mail slots; the second is optional.
        /// </summary>
        public string MotherEMail1 { get; set; }

        public string MotherEMail2 { get; set; }
        #endregion

        #region Caregiver Information
        /// <summary>
        /// Caregiver fields mirror the mother fields, except that the street is named
        /// CarerAddress1.
        /// </summary>
        public string CarerForename { get; set; }

        public string CarerSurname { get; set; }

        public string CarerSocialSecurityNumber { get; set; }

        public string CarerLanguageCode { get; set; }

        public string CarerNationality { get; set; }

        /// <summary>
        /// Counterpart of MotherStreet for the caregiver.
        /// </summary>
        public string CarerAddress1 { get; set; }

        public string CarerZipCode { get; set; }

        public string CarerCity { get; set; }

        public string CarerState { get; set; }

        public string CarerCountry { get; set; }

        public string CarerPhone { get; set; }

        public string CarerCellphone { get; set; }

        public string CarerFax { get; set; }

        public string CarerEMail1 { get; set; }

        public string CarerEMail2 { get; set; }
        #endregion

        #region Referral Information
        /// <summary>
        /// <para lang="de">Flag gibt gibt es an, ob die Person verweisen wurde vom Arzt einer Audiologie Behandlungsbereich</para>
        /// </summary>
        public bool? IsAudiologyReferral { get; set; }

        /// <summary>
        /// <para lang="de">Überweisungsort z.B. Sendung Zentrum, Name des Arztes oder Krankenhauses.</para>
        /// </summary>
        public string ReferralFrom { get; set; }

        /// <summary>
        /// <para lang="de">Der Ort, an dem bezahlt wird, z.B. Name andere Krankenhaus, Arztpraxis, Einrichtung.</para>
        /// </summary>
        public string ReferralTo { get; set; }

        /// <summary>
        /// <para lang="de">Das Datum der Überweisung von der Sendung Zentrum erhalten.</para>
        /// </summary>
        public DateTime? ReferralDate { get; set; }

        /// <summary>
        /// <para lang="de">Überweisung Arzttelefon</para>
        /// </summary>
        public string ReferralPhone { get; set; }
        #endregion
    }
}
