/*
 * Flags for choosing a last result; only one option bit is defined, with the value 1.
 */
using System;

namespace QuareVel.AudiologyTestManagement.Model.Enums
{
    [Flags]
    public enum LastAudiologyTestResultAggregationOption
    {
        None                                = 0,
        IgnoreIncompleteAudiologyTests       = 1
    }
}
