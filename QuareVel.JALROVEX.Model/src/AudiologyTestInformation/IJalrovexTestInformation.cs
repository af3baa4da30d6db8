/*
 * Contract for a stored test record. It joins the shared test, patient, user, site, serial, id,
 * transducer and probe contracts and adds nullable ear, result, version, firmware and serial
 * number values.
 */
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.InstrumentManagement.Contracts.Model;
using QuareVel.PatientManagement.Contracts.Model;
using QuareVel.SiteManagement.Contracts.Model;
using QuareVel.UserManagement.Contracts.Model;
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.JALROVEX.Model.TransducerInformation;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation
{
    public interface IJalrovexTestInformation : ITestInformation, IProvideOptionalPatientReference, IProvideOptionalUserReference, IProvideOptionalUserName, IProvideOptionalSiteFacilityInformation, IProvideSerialInformation,
        IProvideEntityWithId, ITransducerInformation, IProbeInformation
    {
        DeviceEarCode? Ear { get; set; }

        JalrovexTestResultDetail? TestResult { get; set; }

        int? Version { get; set; }

        int? FirmwareVersion { get; set; }

        long? InstrumentSerialNumber { get; set; }

        /// <summary>
        /// Unlike the other members here, this is not nullable; the enum's zero value is
        /// FlashDataRecordIdentifier.Empty.
        /// </summary>
        FlashDataRecordIdentifier TestTypeCode { get; set; }
    }
}
