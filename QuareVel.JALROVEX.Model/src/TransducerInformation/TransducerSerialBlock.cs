/*
 * Maps serial-number prefix patterns to Int32 codes 0 to 34, one code per pattern.
 */
using System;

namespace QuareVel.JALROVEX.Model.TransducerInformation
{
    public enum TransducerSerialBlock : Int32
    {
        /// <summary>
        /// None is 0, so an unset field of this type reads as None.
        /// </summary>
        None                                           = 0,
        Sn1xxx                                         = 1,
        Sn2xxx                                         = 2,
        Sn3xxx                                         = 3,
        Sn4xxx                                         = 4,
        Sn5xxx                                         = 5,
        /// <summary>
        /// No 6xxx block exists, so from here on the code no longer matches the leading digit:
        /// Sn7xxx is 6 and Sn8xxx is 7.
        /// </summary>
        Sn7xxx                                         = 6,
        Sn8xxx                                         = 7,
        Sn3xxxx                                        = 8,
        /// <summary>
        /// Patterns overlap: a number starting with 17 fits both Sn1xxxxxx and Sn17xxxxx, and this
        /// enum does not decide which one applies.
        /// </summary>
        Sn1xxxxxx                                      = 9,
        Sn17xxxxx                                      = 10,
        Sn2xxxxxx                                      = 11,
        Sn27xxxxx                                      = 12,
        Sn33xxxxx                                      = 13,
        Sn36xxxxx                                      = 14,
        Sn37xxxxx                                      = 15,
        Sn38xxxxx                                      = 16,
        Sn43xxxxx                                      = 17,
        Sn47xxxxx                                      = 18,
        Sn5xxxxxx                                      = 19,
        Sn53xxxxx                                      = 20,
        Sn57xxxxx                                      = 21,
        Sn625xxxx                                      = 22,
        /// <summary>
        /// Codes follow the listed order, not numeric order: Sn65xxxxx is 23, before Sn60xxxxx at
        /// 24.
        /// </summary>
        Sn65xxxxx                                      = 23,
        Sn60xxxxx                                      = 24,
        Sn63xxxxx                                      = 25,
        Sn7xxxxxx                                      = 26,
        Sn70xxxxx                                      = 27,
        Sn725xxxx                                      = 28,
        Sn75xxxxx                                      = 29,
        Sn8xxxxxx                                      = 30,
        Sn80xxxxx                                      = 31,
        Sn9xxxxxx                                      = 32,
        Sn93xxxxx                                      = 33,
        Sn95xxxxx                                      = 34,
    }
}
