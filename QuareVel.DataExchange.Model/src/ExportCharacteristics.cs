/*
 * Declares what an export covers: selection modes, which patient and test data count as relevant,
 * and which patient and test parts go along; ExportCharacteristics bundles these with a signature
 * Guid. Only RelevantData can change after construction.
 */
using System;
using System.Collections.Generic;

namespace QuareVel.DataExchange.Model
{
    /// <summary>
    /// Every member but Empty includes bit 0, Patient, so any part implies the patient:
    /// PatientContact is 0b11, Patient plus bit 1, and HasFlag(PatientContact) needs both bits set,
    /// while HasFlag(Patient) is true for any non-empty value.
    /// </summary>
    [Flags]
    public enum ExportRelevantPatientParts
    {
        Empty                        = 0b0000000000000000,
        Patient                      = 0b0000000000000001,
        PatientContact               = 0b0000000000000011,
        PatientAddress               = 0b0000000000000101,
        MotherContact                = 0b0000000000001001,
        MotherAddress                = 0b0000000000010001,
        CaregiverContact             = 0b0000000000100001,
        CaregiverAddress             = 0b0000000001000001,
        Pediatrician                 = 0b0000000010000001,
        PediatricianContact          = 0b0000000100000001,
        PediatricianAddress          = 0b0000001000000001,
        Audiologist                  = 0b0000010000000001,
        AudiologistContact           = 0b0000100000000001,
        AudiologistAddress           = 0b0001000000000001,
        PredefinedCommentAssociations= 0b0010000000000001,
        FreeTextComments             = 0b0100000000000001,
        RiskIndicatorAssociations    = 0b1000000000000001
    }

    /// <summary>
    /// As with the patient parts, each non-empty member includes bit 0, Test; the comment and tag
    /// parts use bits 6 to 8.
    /// </summary>
    [Flags]
    public enum ExportRelevantTestParts
    {
        Empty                         = 0b00000000000000000000000000000000,
        Test                          = 0b00000000000000000000000000000001,
        PredefinedCommentAssociations = 0b00000000000000000000000001000001,
        FreeTextComments              = 0b00000000000000000000000010000001,
        PredefinedTagAssociations     = 0b00000000000000000000000100000001
    }

    /// <summary>
    ///   Denotes the export/import relevant selection.
    /// </summary>
    public enum ExportSelection
    {
        /// <summary>
        /// Unknown is 0 and the other values are single bits; the enum carries no [Flags]
        /// attribute.
        /// </summary>
        Unknown,

        AllPatientsAndTests = 0b00000001,

        ChangedPatientsAndTests = 0b00000010,

        SelectedPatientsAndTests = 0b00000100,

        NewTests = 0b00001000
    }

    /// <summary>
    /// Bit 2, value 4, has no name, so NewTests is 8 and ChangedTests 16.
    /// </summary>
    [Flags]
    public enum ExportRelevantData
    {
        None            = 0b00000000,
        NewPatients     = 0b00000001,
        ChangedPatients = 0b00000010,
        NewTests        = 0b00001000,
        ChangedTests    = 0b00010000
    }

    public class ExportCharacteristics
    {
        public Guid Signature { get; }
        public IReadOnlyCollection<ExportSelection> SupportedSelections { get;  }
        public ExportRelevantData RelevantData { get; set; }
        public ExportRelevantPatientParts PatientParts { get; }
        public ExportRelevantTestParts TestParts { get; }

        public ExportCharacteristics(Guid signature, IReadOnlyCollection<ExportSelection> supportedSelections, ExportRelevantData exportRelevantData, ExportRelevantPatientParts patientParts, ExportRelevantTestParts testParts)
        {
            // A null selection collection throws ArgumentNullException; the other arguments are
            // enums or a Guid and are stored unchecked.
            SupportedSelections = supportedSelections ?? throw new ArgumentNullException(nameof(supportedSelections));
            Signature           = signature;
            RelevantData        = exportRelevantData;
            PatientParts        = patientParts;
            TestParts           = testParts;
        }
    }
}
