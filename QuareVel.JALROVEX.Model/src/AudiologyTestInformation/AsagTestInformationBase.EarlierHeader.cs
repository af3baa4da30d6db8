/*
 * Declares an abstract base for test-information classes. It is tagged as the flash data record
 * with the AsagTestInformationRecord identifier, and it adds no members to TestInformation.
 */
using QuareVel.JALROVEX.Model.FlashData;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.DataExchange.Model;
using QuareVel.DataExchange.Model.Attribute;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation
{
    [DataExchangeRecord(DataExchangeSystem.PathFlashDataRecord, Identifier = FlashDataRecordIdentifier.AsagTestInformationRecord)]
    public abstract class AsagTestInformationBase : TestInformation
    {
    }
}
