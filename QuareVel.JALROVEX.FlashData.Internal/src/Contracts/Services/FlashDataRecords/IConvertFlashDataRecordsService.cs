/*
 * Declares a single conversion contract whose overloads all share the name Convert, so the element
 * type of the argument sequence picks the overload, for example a sequence of DeviceUser yields
 * User and a sequence of User yields DeviceUser. Device-side record types are converted into
 * patients, comments, risk indicators, users, profiles, instrument information and licenses, and
 * several of these pairs run in both directions.
 */
using System.Collections.Generic;
using QuareVel.JALROVEX.FlashData.Internal.Model.Records;
using QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration;
using QuareVel.CommentManagement.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.InstrumentManagement.Model.Platform.Sentiero;
using License = QuareVel.JALROVEX.Model.DeviceManagement.License;
using QuareVel.PatientManagement.Model;
using QuareVel.ProfileManagement.Model;
using QuareVel.RiskIndicatorManagement.Model;
using QuareVel.UserManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Contracts.Services.FlashDataRecords
{
    /// <summary>
    /// Describes a service which converts flash data records into application entities and back.
    /// </summary>
    internal interface IConvertFlashDataRecordsService
    {
        /// <summary>
        /// Patient conversion also needs the medical record number configuration, so the device
        /// records alone are not enough to build patients.
        /// </summary>
        [NotNull]
        IEnumerable<Patient> Convert([NotNull] IEnumerable<DevicePatient> devicePatients,
            [NotNull] MedicalRecordNumberConfiguration mrnConfiguration);


        /// <summary>
        /// Unlike most overloads, neither this parameter nor the result carries a NotNull
        /// annotation, so callers cannot rely on a non-null sequence.
        /// </summary>
        IEnumerable<DevicePatient> Convert([NotNull] IEnumerable<Patient> patients);


        [NotNull]
        IEnumerable<PatientStatusInformation> Convert(
            [NotNull] IEnumerable<DevicePatientStatusInformation> devicePatientStatusInformationList);


        [NotNull]
        IEnumerable<FreeTextComment> Convert([NotNull] IEnumerable<DeviceFreeTextComment> deviceFreeTextCommentList);


        [NotNull]
        IEnumerable<PredefinedCommentAssociation> Convert(
            [NotNull] IEnumerable<DevicePredefinedCommentAssociation> devicePredefinedCommentAssociationList);


        [NotNull]
        IEnumerable<PatientRiskIndicator> Convert(
            [NotNull] IEnumerable<DeviceRiskIndicatorAssociation> deviceRiskIndicatorAssociationList);


        /// <summary>
        /// The flag defaults to false, so callers that pass only the users get the plain
        /// conversion.
        /// </summary>
        [NotNull]
        IEnumerable<DeviceUser> Convert([NotNull] IEnumerable<User> users, bool makeUsersTrackingUsers = false);


        [NotNull]
        IEnumerable<User> Convert([NotNull] IEnumerable<DeviceUser> deviceUsers);


        [NotNull]
        IEnumerable<UserProfile> Convert([NotNull] IEnumerable<DeviceUserProfile> deviceUserProfiles);


        [NotNull]
        IEnumerable<ExtendedInstrumentInformation> Convert(
            [NotNull] IEnumerable<ExtendedDeviceInformation> deviceInstrumentInformation);


        /// <summary>
        /// The license overload carries no annotations, and License is an alias for the
        /// device-management model type.
        /// </summary>
        IEnumerable<License> Convert(IEnumerable<DeviceLicenseInformation> deviceLicenseInformation);
    }
}
