/*
 * Lists the patient ID format codes as ushort values.
 */
namespace QuareVel.JALROVEX.Model.PatientManagement
{
    public enum DeviceFieldFormatConfiguration : ushort
    {
        PatientIdMrc                                   = 0x0001,
        PatientIdDenmark                               = 0x0002,
        PatientIdGermany                               = 0x0003,
        PatientIdTurkey                                = 0x0004,
        PatientIdQuareVel                           = 0x0005,
        /// <summary>
        /// Codes 0x0006 and 0x0007 are skipped, so casting either number gives an unnamed enum
        /// value.
        /// </summary>
        PatientIdGeorgia                               = 0x0008,
        CustomizableFormat                             = 0x0009,
    }
}
