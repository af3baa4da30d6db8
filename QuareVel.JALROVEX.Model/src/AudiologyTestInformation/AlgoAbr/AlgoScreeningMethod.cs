/*
 * Screening methods with implicit values 0 to 4 in declaration order, SRSSM_SEQN being 0.
 */
using System;

namespace QuareVel.JALROVEX.Model.AudiologyTestInformation.AlgoAbr
{
    [Flags]
    public enum AlgoScreeningMethod
    {
        SRSSM_SEQN,
        SRSSM_LEFT,
        SRSSM_RIGHT,
        SRSSM_BOTH,
        SRSSM_SIMUL
    }
}
