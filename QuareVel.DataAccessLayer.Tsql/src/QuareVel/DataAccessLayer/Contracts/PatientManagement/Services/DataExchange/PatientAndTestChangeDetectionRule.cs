/*
 * Lists the conditions under which a patient or test counts as changed. Each condition has its own
 * bit, so callers can combine several of them with bitwise OR and test for one with HasFlag or a
 * mask.
 */
using System;

namespace QuareVel.DataAccessLayer.Contracts.PatientManagement.Services.DataExchange
{
    /// <summary>
    /// The changes that make a patient or test count as changed since its last export; flags combine.
    /// </summary>
    [Flags]
    public enum PatientAndTestChangeDetectionRule
    {
        /// <summary>
        /// Zero sets no bit, which means no rule is selected.
        /// </summary>
        None = 0,
        /// <summary>
        /// Bits start at 1 &lt;&lt; 0 = 1, and each later member shifts one place further; for
        /// example, PatientNeverExported | PatientModificationIndicatesObjectChanged gives 1 + 2 =
        /// 3.
        /// </summary>
        PatientNeverExported = 1 << 0,
        PatientModificationIndicatesObjectChanged = 1 << 1,
        PatientProtocolContactPatientModificationIndicatesObjectChanged = 1 << 2,
        PatientProtocolContactAddressModificationIndicatesObjectChanged = 1 << 3,
        MotherAssociationPatientModificationIndicatesObjectChanged = 1 << 4,
        MotherAssociationAddressModificationIndicatesObjectChanged = 1 << 5,
        ReferenceCarerAssociationPatientModificationIndicatesObjectChanged = 1 << 6,
        ReferenceCarerAssociationAddressModificationIndicatesObjectChanged = 1 << 7,
        PatientRiskIndicationIndicatesObjectChanged = 1 << 8,
        PatientFreeCommentIndicatesObjectChanged = 1 << 9,
        /// <summary>
        /// Bit 10 has the value 1 &lt;&lt; 10 = 1024.
        /// </summary>
        AudiologyTestModificationIndicatesObjectChanged = 1 << 10,
        AudiologyTestModificationIndicatesObjectChangedAndExportable = 1 << 11,
        AudiologyTestFreeCommentIndicatesObjectChanged = 1 << 12,
        PatientChanges = 1 << 13,
        PatientAndTestsChanges = 1 << 14,
        PreviousTreatmentChanges = 1 << 15,
        TinnitusAssessmentChanges = 1 << 16,
        AllergyChanges = 1 << 17,
        AnamnesisChanges = 1 << 18,
        DiagnosisChanges = 1 << 19,
        CopaymentChanges = 1 << 20,
        AccountingInformationChanges = 1 << 21,
        DebtorChanges = 1 << 22,
        TestChanges = 1 << 23,
        TestsAndPatientChanges = 1 << 24,
        /// <summary>
        /// This is the highest member at 1 &lt;&lt; 25 = 33554432, which still fits in the int
        /// behind the enum; adding more bits keeps it valid up to 1 &lt;&lt; 30.
        /// </summary>
        OtoscopyFindingsChanges = 1 << 25,
    }
}
