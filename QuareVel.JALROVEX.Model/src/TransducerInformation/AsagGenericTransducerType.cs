/*
 * Names generic transducer kinds with consecutive Int32 codes from 0 to 11.
 */
using System;

namespace QuareVel.JALROVEX.Model.TransducerInformation
{
    public enum AsagGenericTransducerType : Int32
    {
        /// <summary>
        /// NotValid is 0, which is also the value of an unset field of this enum type.
        /// </summary>
        NotValid                                       = 0,
        Headphone                                      = 1,
        InsertEarPhone                                 = 2,
        EarProbe                                       = 3,
        BoneConductor                                  = 4,
        Speaker                                        = 5,
        Other                                          = 6,
        EquipmentWithHearScanSpeakers                  = 7,
        TableTopEquipmentWithDiagnosticEarSpeakers     = 8,
        EquipmentWithMizSpeakers                       = 9,
        AircondScanner                                 = 10,
        HeadphoneA575ExternalIdentifierNr25            = 11,
    }
}
