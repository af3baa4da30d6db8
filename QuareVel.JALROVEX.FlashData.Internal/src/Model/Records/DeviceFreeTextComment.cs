/*
 * A flash data record that adds one ASCII free-text comment, read from the comment-text field and
 * shown in the debugger by primary record id and text.
 */
using System.Diagnostics;
using QuareVel.DataExchange.Description;
using QuareVel.DataExchangeManagement.Model;
using QuareVel.InstrumentManagement.Model;

namespace QuareVel.JALROVEX.FlashData.Internal.Model.Records
{
    /// <summary>
    /// Ties this class to record identifier 0x7500 for the data exchange description.
    /// </summary>
    [DataExchangeRecord(Identifier = 0x7500)]
    [DebuggerDisplay("FreeTextComment {PrimaryRecordId} {Text}")]
    internal class DeviceFreeTextComment : FlashDataRecord
    {
        /// <summary>
        /// Free text comment
        /// </summary>
        [DataExchangeColumn(Identifier = UniqueFieldNumbers.CommentText, DataExchangeDataType = DataExchangeDataType.StringAscii)]
        public string Text { get; set; }
    }
}
