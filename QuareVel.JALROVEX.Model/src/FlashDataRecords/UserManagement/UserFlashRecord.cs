/*
 * Carries one user's login name and id, forename, surname, profile, language, password and salt,
 * flags and facility as columns of a flash data record with identifier 0x20FF. Every member is a
 * plain auto-property with no checks, and the debugger view shows the login name with the profile
 * id.
 */
using QuareVel.DataExchange.Model.Attribute;
using DataExchangeDataType = QuareVel.DataExchange.Model.DataExchangeDataType;
using DataExchangeSystem = QuareVel.DataExchange.Model.DataExchangeSystem;
using QuareVel.JALROVEX.Model.FlashData;
using System;
using System.Diagnostics;

namespace QuareVel.JALROVEX.Model.FlashDataRecords.UserManagement
{
    [DebuggerDisplay("User Name={LoginName} Profile={ProfileId}")]
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord,Identifier = 0x20FF)]
    public class UserFlashRecord:FlashDataRecord
    {
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserLoginName, DataExchangeDataType = DataExchangeDataType.String)]
        public string LoginName { set; get; }


        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserForename, DataExchangeDataType = DataExchangeDataType.String)]
        public string Forename { set; get; }


        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserSurname, DataExchangeDataType = DataExchangeDataType.String)]
        public string Surname { set; get; }


        /// <summary>
        /// Nullable, so a user can be exported without a profile.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserProfileId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? ProfileId { set; get; }


        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserLoginId, DataExchangeDataType = DataExchangeDataType.String)]
        public string LoginId { set; get; }


        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserLanguage, DataExchangeDataType = DataExchangeDataType.String)]
        public string Language { set; get; }


        /// <summary>
        /// Held as a string but tagged with the Guid column type, the same column type as
        /// PasswordSalt below.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserPassword, DataExchangeDataType = DataExchangeDataType.Guid)]
        public string Password { set; get; }


        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserPasswordSalt, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? PasswordSalt { set; get; }


        /// <summary>
        /// Signed 16-bit and nullable; no flag bits are defined in this class.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserFlags, DataExchangeDataType = DataExchangeDataType.Int16)]
        public short? Flags { set; get; }


        /// <summary>
        /// Nullable, so a user need not be tied to a facility.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumber.UserFacilityId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? FacilityId { set; get; }
    }
}
