/*
 * Short-backed contact relations with explicit codes from 0 to 13.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum ContactRelationType : short
    {
        Unknown =0,
        Patient = 1,
        PreferredContact =2,
        BirthMother = 3,
        Father = 4,
        LegalGuardian = 5,
        /// <summary>
        /// The value 6 is skipped, so casting 6 yields a number with no name.
        /// </summary>
        Pediatrician = 7,
        Audiologist = 8,
        BirthHospital = 9,
        FollowUpSite = 10,
        Examiner = 11,
        Other = 12,
        TrackingCenter = 13
    }
}
