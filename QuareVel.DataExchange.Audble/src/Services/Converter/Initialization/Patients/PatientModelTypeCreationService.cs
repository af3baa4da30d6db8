/*
 * Builds a fresh PatientModelType with every field at a neutral starting value, for other code to
 * fill in. The constructor stores five converter services in readonly fields, and Create is the
 * only member that reads them. Create sets version to 1 and leaves text fields, dates and flags at
 * empty or default values. Fields backed by an enum are filled either from a converter's answer
 * for a null input or, for the inpatient, risk factor and diagnostics blocks, from enum values
 * written directly in the code.
 */
using QuareVel.DataExchange.Audble.Contracts.Services.Converter;
using QuareVel.DataExchange.Audble.Contracts.Services.Initialization;
using QuareVel.DataExchange.Audble.Model.Version2_0;

namespace QuareVel.DataExchange.Audble.Services.Converter.Initialization.Patients
{
    /// <summary>
    /// Because the class is internal, only its own assembly can reference it by name; other code
    /// reaches it through ICreatePatientModelTypeService. Create builds a new object graph on every
    /// call, including the nested IsInpatient, RiskFactorsPresence and Diagnostics objects. A
    /// caller can therefore change the returned patient without affecting the result of a later
    /// call.
    /// </summary>
    internal class PatientModelTypeCreationService : ICreatePatientModelTypeService
    {
        /// <summary>
        /// Create calls this once, through TryConvertToAudble(null), to get the starting Gender
        /// value.
        /// </summary>
        private readonly IConvertAudbleGenderValueService _audbleGenderValueConverterService;
        /// <summary>
        /// Create calls this once, with null, and takes the convertedValue as the starting
        /// NICUStatus.
        /// </summary>
        private readonly IConvertAudbleNicuStatusService _audbleNicuStateConverterService;
        /// <summary>
        /// Create calls this once, with null, and takes the convertedValue as the starting
        /// ConsentStatus.
        /// </summary>
        private readonly IConvertConsentStatusType _audbleConsentStateConverterService;
        /// <summary>
        /// Unlike the other converters, this one is called through TryConvert rather than
        /// TryConvertToAudble. Create calls it three times, each with null, to fill LE_AbrResult,
        /// LE_TEResult and LE_DPResult. The three left-ear fields therefore match only if the
        /// converter gives the same answer for null on every call.
        /// </summary>
        private readonly IConvertAudbleLeftEarTestResultService _leftEarTestResultConverterService;
        /// <summary>
        /// This mirrors the left-ear field, with three TryConvert(null) calls filling RE_AbrResult,
        /// RE_TEResult and RE_DPResult. Keeping one converter per side lets each ear map a missing
        /// value in its own way while Create stays the same for both.
        /// </summary>
        private readonly IConvertAudbleRightEarTestResultService _rightEarTestResultConverterService;

        /// <summary>
        /// All five converters are required, and a null one throws at construction. Create uses
        /// each of them to fill the enum-backed defaults.
        /// </summary>
        public PatientModelTypeCreationService(
            IConvertAudbleGenderValueService audbleGenderValueConverterService,
            IConvertAudbleNicuStatusService audbleNicuStateConverterService,
            IConvertConsentStatusType audbleConsentStateConverterService,
            IConvertAudbleLeftEarTestResultService leftEarTestResultConverterService,
            IConvertAudbleRightEarTestResultService rightEarTestResultConverterService)
        {
            // The checks run in parameter order, and each one throws before its field is assigned.
            // If several arguments are null, only the first is named in the ArgumentNullException,
            // here the gender converter, and no instance is created.
            _audbleGenderValueConverterService = audbleGenderValueConverterService ?? throw new ArgumentNullException(nameof(audbleGenderValueConverterService));
            _audbleNicuStateConverterService = audbleNicuStateConverterService ?? throw new ArgumentNullException(nameof(audbleNicuStateConverterService));
            // The consent converter is checked third, so its name is reported only when the gender
            // and NICU converters were both supplied.
            _audbleConsentStateConverterService = audbleConsentStateConverterService ?? throw new ArgumentNullException(nameof(audbleConsentStateConverterService));
            _leftEarTestResultConverterService = leftEarTestResultConverterService ?? throw new ArgumentNullException(nameof(leftEarTestResultConverterService));
            // Once this last check passes, all five fields are non-null. Create relies on that,
            // because it calls each converter without checking for null itself.
            _rightEarTestResultConverterService = rightEarTestResultConverterService ?? throw new ArgumentNullException(nameof(rightEarTestResultConverterService));
        }

        /// <summary>
        /// Builds a blank patient with the all-zero Guid text as UniqueId, so callers must assign a
        /// real id before export. Text fields start empty and dates start at default.
        /// </summary>
        public PatientModelType Create()
        {
            // Gender, NICUStatus, ConsentStatus and the six ear results come from passing null to
            // the converters and taking only .result. That way the blank record holds whatever
            // each converter maps a missing value to, and any success flag it returns is ignored.
            return new PatientModelType
            {
                version = 1,
                UniqueId = $"{Guid.Empty}",
                PatientId = string.Empty,
                AlternateRecordNumber = string.Empty,
                FirstName = string.Empty,
                LastName = string.Empty,
                MiddleInitial = string.Empty,
                AlsoKnownAs = string.Empty,
                Birthdate = default,
                BirthLocation = string.Empty,
                BirthOrder = string.Empty,
                GestationalAge = string.Empty,
                Gender = _audbleGenderValueConverterService.TryConvertToAudble(null).convertedValue,
                Address1 = string.Empty,
                Address2 = string.Empty,
                City = string.Empty,
                State = string.Empty,
                PostalCode = string.Empty,
                Country = string.Empty,
                PrimaryLanguage = string.Empty,
                Nationality = string.Empty,
                Height = string.Empty,
                Weight = string.Empty,
                AppointmentDate = default,
                TransferDate = default,
                TransferLocation = string.Empty,
                Telephone = string.Empty,
                MobilePhone = string.Empty,
                CurrentPediatrician = string.Empty,
                Physician = string.Empty,
                MothersFirstName = string.Empty,
                MothersLastName = string.Empty,
                MothersMaidenName = string.Empty,
                MothersBirthdate = default,
                MaternalRace = string.Empty,
                MothersAlsoKnownAs = string.Empty,
                MothersEducation = string.Empty,
                MothersLanguage = string.Empty,
                Email = string.Empty,
                CaregiverFirstName = string.Empty,
                CaregiverLastName = string.Empty,
                Comment = string.Empty,
                NotScreenedReasons = string.Empty,
                Other = string.Empty,
                DischargeDate = default,
                NICUStatus = _audbleNicuStateConverterService.TryConvertToAudble(null).convertedValue,
                ConsentStatus = _audbleConsentStateConverterService.TryConvertToAudble(null).convertedValue,
                IsInpatient = new IsInpatientType
                {
                    id = IsInpatientId.Item310,
                    Value = IsInpatientValue.Unknown
                },
                RiskFactorsPresence = new RiskFactorsPresenceType
                {
                    id = RiskFactorsPresenceId.Item330,
                    Value = RiskFactorsPresenceValue.Unknown
                },
                LE_AbrResult = _leftEarTestResultConverterService.TryConvert(null).convertedValue,
                RE_AbrResult = _rightEarTestResultConverterService.TryConvert(null).convertedValue,
                LE_TEResult = _leftEarTestResultConverterService.TryConvert(null).convertedValue,
                RE_TEResult = _rightEarTestResultConverterService.TryConvert(null).convertedValue,
                LE_DPResult = _leftEarTestResultConverterService.TryConvert(null).convertedValue,
                RE_DPResult = _rightEarTestResultConverterService.TryConvert(null).convertedValue,
                LatestTestDate = default,
                Diagnostics = new DiagnosticsType
                {
                    id = DiagnosticsId.Item350,
                    Value = DiagnosticsValue.No
                },
                SameKeyResolved = false,
                UserText1 = string.Empty,
                UserText2 = string.Empty,
                UserText3 = string.Empty,
                UserText4 = string.Empty,
                UserText5 = string.Empty,
                UserDate1 = default,
                UserDate2 = default,
                UserDate3 = default,
                UserDate4 = default,
                UserDate5 = default,
                UserMemo1 = string.Empty,
                UserMemo2 = string.Empty,
                UserMemo3 = string.Empty,
                UserMemo4 = string.Empty,
                UserMemo5 = string.Empty,
                UserLogical1 = false,
                UserLogical2 = false,
                UserLogical3 = false,
                UserLogical4 = false,
                UserLogical5 = false,
                ExportDate = default,
                ArchiveDate = default
            };
        }
    }
}
