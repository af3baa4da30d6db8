/*
 * Medical record number formats with explicit codes from 0 to 11.
 */
namespace QuareVel.PatientManagement.Model
{
    public enum MedicalRecordTypes
    {
        None =0,
        MedicalResearchCouncilUnitedKingdom =1,
        CprDk = 2,
        Germany = 3,
        Turkey = 4,
        QuareVel = 5,
        SolronorBavaria = 6,
        /// <summary>
        /// The value 7 is skipped, so Georgia is 8.
        /// </summary>
        Georgia = 8,
        CustomizableFormat = 9,
        PrisariaEngland = 10,
        PathScreeningId = 11
    }
}
