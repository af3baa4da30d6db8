/*
 * Settings for one medical record number type, with an optional region code, a Severity flag and a
 * format string that starts out null.
 */
namespace QuareVel.PatientManagement.Model
{
    public class MedicalRecordNumberConfiguration
    {
        public MedicalRecordTypes MedicalRecordType { get; set; }
        public bool Severity { get; set; }
        public int? RegionCode { get; set; }
        public string FormatString { get; set; }

        public MedicalRecordNumberConfiguration(MedicalRecordTypes mrnType, int? region, bool severity = false)
        {
            this.MedicalRecordType = mrnType;
            this.Severity = severity;
            this.RegionCode = region;
            this.FormatString = null;
        }

        /// <summary>
        /// Chains to the main constructor with type None, no region and Severity false.
        /// </summary>
        public MedicalRecordNumberConfiguration() : this(MedicalRecordTypes.None, null)
        {
        }
    }
}
