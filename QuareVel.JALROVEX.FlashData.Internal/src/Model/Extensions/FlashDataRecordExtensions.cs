/*
 * Declares an empty internal class that has no members.
 */
namespace QuareVel.JALROVEX.FlashData.Internal.Model.Extensions
{
    internal class FlashDataRecordExtensions
    {
    }
}
