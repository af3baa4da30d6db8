/*
 * DPOAE protocol selectors held as zero-based indexes.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Dpoae
{
    public enum DpoaeProtocolType
    {
        /// <summary>
        /// Each ProtocolN has the value N-1, so Protocol1 is 0 and Protocol22 is 21; a raw integer
        /// outside 0 to 21 still casts without error but matches no member.
        /// </summary>
        Protocol1 = 0,
        Protocol2 = 1,
        Protocol3 = 2,
        Protocol4 = 3,
        Protocol5 = 4,
        Protocol6 = 5,
        Protocol7 = 6,
        Protocol8 = 7,
        Protocol9 = 8,
        Protocol10 = 9,
        Protocol11 = 10,
        Protocol12 = 11,
        Protocol13 = 12,
        Protocol14 = 13,
        Protocol15 = 14,
        Protocol16 = 15,
        Protocol17 = 16,
        Protocol18 = 17,
        Protocol19 = 18,
        Protocol20 = 19,
        Protocol21 = 20,
        Protocol22 = 21,
    }
}
