using System;
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.FlashDataManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records.Configuration
{
    /// <summary>
    /// End user
    /// </summary>
    [DataExchangeRecord(Identifier = (ushort)8447)]
    [DebuggerDisplay("User Name={LoginName} Profile={ProfileId}")]
    internal class DeviceUser : FlashDataRecord
    {
        /// <summary>
        /// Gets/sets Login name
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserLoginName, DataExchangeDataType = DataExchangeDataType.String)]
        public string LoginName { get; set; }

        /// <summary>
        /// Gets/sets Fore name of end user
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserForename, DataExchangeDataType = DataExchangeDataType.String)]
        public string Forename { get; set; }

        /// <summary>
        /// Gets/sets Surname of end user
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserSurname, DataExchangeDataType = DataExchangeDataType.String)]
        public string Surname { get; set; }

        /// <summary>
        /// Gets/sets profile of the user. This value contains the id of the profile associated with the user.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserProfileId, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? ProfileId { get; set; }

        /// <summary>
        /// Gets/sets ID of end user.
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserLoginId, DataExchangeDataType = DataExchangeDataType.String)]
        public string LoginId { get; set; }

        /// <summary>
        /// Gets/sets language for the end user
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserLanguage, DataExchangeDataType = DataExchangeDataType.String)]
        public string Language { get; set; }

        /// <summary>
        /// Gets/sets Password
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserPassword, DataExchangeDataType = DataExchangeDataType.Guid)]
        public string Password { get; set; }

        /// <summary>
        /// Gets/sets Password Salt
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserPasswordSalt, DataExchangeDataType = DataExchangeDataType.Guid)]
        public Guid? PasswordSalt { get; set; }

        /// <summary>
        /// Gets/sets user flags
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.UserFlags, DataExchangeDataType = DataExchangeDataType.Int8)]
        public short? Flags { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceUser"/> class.
        /// </summary>
        public DeviceUser()
        {
        }
    }
}
