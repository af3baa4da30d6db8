namespace QuareVel.PatientManagement.Model
{
    using System;
    using System.Collections.ObjectModel;
    using QuareVel.SiteManagement.Model;

    /// <summary>
    /// Patient. 
    /// </summary>
    [Serializable]
    public class Patient : IProvideEntityWithId
    {
        /// <summary>
        /// Gets or sets the system wide unique ID.
        /// </summary>
        public virtual Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the patient record number.
        /// </summary>
        public virtual string PatientRecordNumber { get; set; }

        /// <summary>
        /// <para>Gets or sets the hospital ID, this is not unique and may be used
        /// to differentiate patients within one organisation (a hospital,
        /// for instance).
        /// </para>
        /// </summary>
        public virtual string HospitalId { get; set; }

        /// <summary>
        /// <para>Gets or sets the patient's discharge timestamp.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> DischargeTimeStamp { get; set; }

        /// <summary>
        /// <para>Gets or sets the patient's deceased timestamp.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> DeceasedTimeStamp { get; set; }

        /// <summary>
        /// <para>Gets or sets whether the subject was in the NICU for greater than 5 days continuous period of time
        /// </para>
        /// <para>If set to NICU (e.g. true) the patient has been in NICU for greater than 5 days.
        /// </para>
        /// </summary>
        public virtual Nullable<NicuStatus> NicuStatus { get; set; }

        /// <summary>
        /// <para>Gets or sets the patient's protocol.
        /// </para>
        /// </summary>
        public virtual Nullable<PatientProtocol> Protocol { get; set; }

        /// <summary>
        /// <para>Gets or sets a value indicating whether the patient has given a (written) consent that his data
        /// may be used.
        /// </para>
        /// </summary>
        public virtual Nullable<ConsentStatus> ConsentState { get; set; }

        ///<summary>
        /// <para>Gets or sets a value indicating whether the patient has given a screening consent.</para>
        /// </summary>
        public virtual Nullable<ScreeningConsentType> ScreeningConsent { get; set; }

        /// <summary>
        /// <para>Gets or sets a value indicating whether the patient has given a tracking consent.
        /// </para>
        /// </summary>
        public virtual Nullable<TrackingConsentType> TrackingConsent { get; set; }

        /// <summary>
        /// <para>Gets or sets a value indicating what kind of patient this is.
        /// </para>
        /// </summary>
        public virtual Nullable<PatientType> PatientType { get; set; }

        /// <summary>
        /// <para>Gets or sets the physician's name.
        /// </para>
        /// </summary>
        public virtual string Physician { get; set; }

        /// <summary>
        /// <para>Gets or sets the physician's ID.
        /// </para>
        /// </summary>
        public virtual Nullable<Guid> PhysicianId { get; set; }

        /// <summary>
        /// <para>Gets or sets the audiologist's name.
        /// </para>
        /// </summary>
        public virtual string Audiologist { get; set; }

        /// <summary>
        /// <para>Gets or sets the audiologist's ID.
        /// </para>
        /// </summary>
        public virtual Nullable<Guid> AudiologistId { get; set; }

        /// <summary>
        /// <para>Gets or sets the nursery type ID.
        /// </para>
        /// </summary>
        public virtual Nullable<Guid> NurseryTypeId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the patient's race type
        /// </summary>
        public virtual Nullable<Guid> RaceTypeId { get; set; }

        /// <summary>
        /// <para>Gets or sets the birth order, e.g. "first born".
        /// </para>
        /// </summary>
        public virtual string BirthOrder { get; set; }

        /// <summary>
        /// <para>Gets or sets any medication e.g. "Ototoxic drugs".
        /// </para>
        /// </summary>
        public virtual string Medication { get; set; }

        /// <summary>
        /// <para>Gets or sets the nursery's type.
        /// </para>
        /// </summary>
        public virtual NurseryType NurseryType { get; set; }

        /// <summary>
        /// Gets or sets the patient's race type.
        /// </summary>
        public virtual RaceType RaceType { get; set; }

        /// <summary>
        /// Gets or sets the patient gestational age in weeks
        /// </summary>
        public virtual Nullable<int> GestationalAge { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the patient was created.
        /// </summary>
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Gets or sets the timestamp the patient was modified last.
        /// </summary>
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// <para>Gets or sets the flag indicating an audiology referral status. True, if 
        /// subject is referred to audiology, false otherwise.
        /// </para>
        /// </summary>
        public virtual Nullable<bool> AudiologyReferral { get; set; }

        /// <summary>
        /// <para>Gets or sets a time stamp of when the audiology referral was sent.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ReferralTimeStamp { get; set; }

        /// <summary>
        /// <para>Gets or sets a concatenated string of 'referral from' phone number and contact information.
        /// </para>
        /// </summary>
        public virtual string ReferralFrom { get; set; }

        /// <summary>
        /// <para>Gets or sets a concatenated string of 'referral to' phone number and contact information.
        /// </para>
        /// </summary>
        public virtual string ReferralTo { get; set; }

        /// <summary>
        /// <para>Gets or sets a concatenated string of 'referral' phone number.
        /// </para>
        /// </summary>
        public virtual string ReferralPhone { get; set; }

        /// <summary>
        /// <para>Gets or sets the birth site's ID.
        /// </para>
        /// </summary>
        public virtual Nullable<Guid> BirthSiteId { get; set; }

        /// <summary>
        /// <para>Gets or sets the birth facility's ID.
        /// </para>
        /// </summary>
        public virtual Nullable<Guid> BirthFacilityId { get; set; }

        /// <summary>
        /// <para>Gets or sets the birth location type's ID.
        /// </para>
        /// </summary>
        public virtual Nullable<Guid> BirthLocationTypeId { get; set; }

        /// <summary>
        /// <para>Gets or sets whether the patient has been exported in Xml format.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ExportXmlDate
        {
            // This is typed as a nullable date rather than a flag, so the yes/no in the summary is
            // carried as null or a set date.
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets whether the patient has been exported to HiTrack.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ExportHiTrackDate
        {
            // Each export target keeps its own date. Recording a HiTrack export leaves the XML,
            // Oz, Audble, Excel and Bavaria SOLRONOR dates untouched.
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets whether the patient has been exported to the Oz system.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ExportOzDate
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets whether the patient has been exported to the Audible system
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ExportAudbleDate
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets whether the patient has been exported into an Excel.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ExportExcelDate
        {
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets whether the patient has been exported for Bavaria SOLRONOR.
        /// </para>
        /// </summary>
        public virtual Nullable<DateTime> ExportBavariaSolronorDate
        {
            // As with the other export dates, null and a set date are the only two states; there
            // is no separate exported flag.
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets whether the patients parents rejected the public health service.
        /// </para>
        /// </summary>
        public virtual Nullable<bool> PublicHealthServiceRejected
        {
            // Three states: null when not recorded, true for rejected, false for not rejected.
            get;
            set;
        }

        /// <summary>
        /// <para>Gets or sets an important remark about the patient.
        /// </para>
        /// </summary>
        public virtual string ImportantRemark
        {
            // Free text with no length or content check here; it may be null.
            get;
            set;
        }

        /// <summary>
        /// <para>Gets the site this patient was born at.
        /// </para>
        /// </summary>
        public virtual Site BirthSite
        {
            // Navigation to the site record. Nothing here keeps it in step with BirthSiteId, so
            // setting one leaves the other unchanged.
            get;
            set;
        }

        /// <summary>
        /// <para> Gets or sets all contacts that are monitored in the screening workflow along the
        /// way - usually the patient's parents, his doctor, guardian, ...
        /// </para>
        /// </summary>
        public virtual ObservableCollection<PatientContactAssociation> PatientContactAssociations
        {
            // There is no initializer, so a new Patient has null here. The ObservableCollection
            // notifies on add and remove, but replacing the whole collection through this setter
            // raises no notification.
            get;
            set;
        }
    }
}
