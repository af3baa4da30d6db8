namespace QuareVel.TrackingManagement.Model
{
    //tracking status record type flags (valued according to hexadecimal scheme)
    /// <summary>
    /// Indicates the source of the 'CurrentStatus' property (indicating the (primary) reason for a patient's tracking status).
    /// </summary>
    /// <remarks>
    /// The decision structure is strongly suggesting using primes as flags. => delegation to observers is in the focus! All observers need to 
    /// "know" the order of indicator evaluation (e.g. further action always depends upon the same logic)
    /// </remarks>
    public enum TrackingStatusReasonType
    {
        /// <summary>
        /// No specific status reason is available. 'CurrentStatus' is the custom current status text as indicated by the
        /// default tracking closing record.
        /// </summary>
        None = 0x0000, //0

        //Living Status
        //=============

        // GENERATED DB CONCISTENCY ACTIONS

        /// <summary>
        /// Indicates that the patient's current status is the manual provided text of the last tracking status 
        /// closing record
        /// </summary>
        TrackingStatusClosedManually = 0x0001, //1

        /// <summary>
        /// Indicates that the patient's current status is the manual provided text of the last tracking status 
        /// opening record
        /// </summary>
        TrackingStatusOpenManually = 0x0005, //5

        /// <summary>
        /// Indicates that patient's current status is the manual provided text of the last tracking status 
        /// opening record for the last tracking session!
        /// </summary>
        LastTrackingStatusOpenManually = 0x000A, //10
        /// <summary>
        /// Codes are spaced mostly in steps of 5. They are plain values, not bit flags, so compare
        /// with equality rather than bitwise tests. For example, 15 &amp; 5 is 5, which would
        /// falsely match TrackingStatusOpenManually.
        /// </summary>
        LastTrackingStatusClosedManually = 0x000F,    //15

        /// <summary>
        /// 18 breaks the step-of-5 spacing but does not collide with any other value.
        /// </summary>
        LastTrackingStatusOpenMigration = 0x0012,    // 18

        // PATIENT GIVEN EVENT

        /// <summary>
        /// The system has detected that a new release request (specialization 'TrackingRecordsRequest')
        /// for future information regarding tracking/screening episodes of this patient release request
        /// has taken place 
        /// </summary>
        PatientStatusInformationOpen = 0x0014, //20

        /// <summary>
        /// The system has detected that the information release request (specialization 'TrackingRecordsRequest')
        /// regarding tracking/screening episodes of this patient has been closed
        /// </summary>
        PatientStatusInformationClosed = 0x0019, //25

        /// <summary>
        /// A new screening has been performed => new tracking episode has been detected => tracking has now to be reopened
        /// </summary>
        PatientScreeningOpen = 0x001E, //30
        /// <summary>
        /// A screening has been detected although a opened screening episode had been found (just after program cancelled)
        /// </summary>
        PatientScreeningClosed = 0x0023, //35

        /// <summary>
        /// This patient's tracking status is CLOSED because s/he is DECEASED!
        /// </summary>
        PatientDeceasedTrackingClosed = 0x0028, //40

        /// <summary>
        /// This patient's tracking status is CLOSED because s/he is LOST TO TRACKING!
        /// </summary>
        PatientLostTrackingClosed = 0x006E, //110, 

        /// <summary>
        /// This patient's tracking status is CLOSED because s/he HAS A HEARING LOSS!
        /// </summary>
        PatientTrackingStatusClosedWithHearingLoss = 0x0078, //120,

        /// <summary>
        /// Closing reasons from 130 upward are spaced by 10.
        /// </summary>
        ClosedNoScreening = 0x0082, //130
        ClosedScreeningRejected = 0x008C, //140

        /// <summary>
        /// Follow-up values run 200, 205, 210, so open (205) sits between the two closed states.
        /// </summary>
        ClosedFollowUpCompleted = 0x00C8, //200

        /// <summary>
        /// The only open state in this group; the others close tracking.
        /// </summary>
        OpenFollowUpOngoing = 0x00CD, //205

        ClosedLostToFollowUp = 0x00D2, //210

        // Record Merging
        ManualPatientMerge = 0x0190, //400

        // Migration Journal Records (Use Audio Scan Database)
        MigrationFromAudioSc = 0x01F4 //500

    }
}
