/*
 * Short-backed audiogram symbol codes; in most groups each not-heard symbol sits at a fixed offset
 * from its heard counterpart, so a pair can be related by adding that offset.
 */
namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio
{
    public enum AudiogramThresholdResult : short
    {
        /// <summary>
        /// Values 0 to 10 reach their not-heard forms 11 to 21 by adding 11, e.g.
        /// BoneConductForehead 10 becomes BoneConductForeheadNotHeard 21.
        /// </summary>
        AirConductRight = 0,
        AirConductLeft = 1,
        AirConductRightMask = 2,
        AirConductLeftMask = 3,
        BoneConductRightMastoid = 4,
        BoneConductLeftMastoid = 5,
        BoneConductRightMastoidMask = 6,
        BoneConductLeftMastoidMask = 7,
        BoneConductRightForeheadMask = 8,
        BoneConductLeftForeheadMask = 9,
        BoneConductForehead = 10,
        //not heard
        AirConductRightNotHeard = 11,
        AirConductLeftNotHeard = 12,
        AirConductRightMaskNotHeared = 13,
        AirConductLeftMaskNotHeard = 14,
        BoneConductRightMastoidNotHeard = 15,
        BoneConductLeftMastoidNotHeard = 16,
        BoneConductRightMastoidMaskNotHeard = 17,
        BoneConductLeftMastoidMaskNotHeard = 18,
        BoneConductRightForeheadMaskNotHeard = 19,
        BoneConductLeftForeheadMaskNotHeard = 20,
        BoneConductForeheadNotHeard = 21,
        NotHeard = 22,
        NotHeardRight = 23,
        NotHearedLeft = 24,
        /// <summary>
        /// Loudspeaker symbols 25 to 27 reach their not-heard forms 28 to 30 by adding 3.
        /// </summary>
        LoudspeakerRight = 25,
        LoudspeakerLeft = 26,
        LoudspeakerBoth = 27,
        LoudspeakerRightNotHeard = 28,
        LoudspeakerLeftNotHeard = 29,
        LoudspeakerBothNotHeard = 30,
        /// <summary>
        /// Iso symbols 31 to 34 reach their not-heard forms 41 to 44 by adding 10, e.g. 31 maps to
        /// BcRMastoidNotHeardIso 41.
        /// </summary>
        BoneConductRightMastoidIso = 31,
        BoneConductLeftMastoidIso = 32,
        BoneConductRightMastoidMaskIso = 33,
        BoneConductLeftMastoidMaskIso = 34,
        /// <summary>
        /// The arrow and Ucl symbols at 35 to 40 have no not-heard members.
        /// </summary>
        ArrowUpBlack = 35,
        ArrowUpRed = 36,
        ArrowUpBlue = 37,
        UclRight = 38,
        UclLeft = 39,
        UclBoth = 40,
        BcRMastoidNotHeardIso = 41,
        BcLMastoidNotHeardIso = 42,
        BcRMastoidMaskNotHeardIso = 43,
        BcLMastoidMaskNotHeardIso = 44,
    }
}
