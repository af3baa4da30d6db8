/*
 * Short-backed test outcome codes. The screening and diagnostic outcomes sit on single bits from 2
 * to 128, and the other outcomes take sequential codes from 257 onward.
 */
namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    public enum AudiologyTestResult : short
    {
        /// <summary>
        /// These members are single bits, but the enum lacks [Flags], so a combined value such as 6
        /// prints as a number rather than as joined names.
        /// </summary>
        Empty                          = 0,
        Pass                           = 1 << 1,
        Refer                          = 1 << 2,
        Incomplete                     = 1 << 3,
        Diagnostic                     = 1 << 4,
        DiagnosticValidResponse        = 1 << 5,
        DiagnosticInvalidResponse      = 1 << 6,
        DiagnosticIncompleteResponse   = 1 << 7,

        // Results of the screening and pure-tone evaluations: Failed is a Refer, the others are
        // numbered on from 257.
        Failed                         = Refer,
        NotTested                      = 0x101,
        NotCompleted,
        TechImpairment,
        Untestable,
        NormalHearingAcuity,
        NormalHearingAcuityAndTinnitus,
        HearingImpairment,
        HearingImpairmentAndTinnitus,
        AgedEarPresbycusis,
        AgedEarPresbycusisAndTinnitus,
        Uncertain,

        /// <summary>
        /// Implicit numbering continues past Uncertain (267): FurtherReferral is 268, and
        /// Additional_Diagnosis ends the list at 284. Inserting a member above shifts every later
        /// value.
        /// </summary>
        FurtherReferral,

        Pass_Previous,

        Refer_Previous,

        Incomplete_Previous,

        Inconsistent,

        Cr,

        Ncr,

        ScreenWarning,

        PartPass,

        PartRefer,

        PartIncomplete,

        InconclusiveResult,

        Pass_OptionalRetest,

        Refer_OptionalRetest,

        NoResult,

        UnreliableResult,

        Additional_Diagnosis
    }
}
