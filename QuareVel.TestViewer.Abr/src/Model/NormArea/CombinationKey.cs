/*
 * Composite key of patient type, stimulus type and transducer type; Tuple's equality and hash code
 * compare all three, so equal combinations find the same dictionary entry.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.TransducerManagement.Model;
using System;

namespace QuareVel.TestViewer.Abr.Model.NormArea
{
    internal class CombinationKey : Tuple<NormAreaPatientType, AbrStimulusType, GenericTransducerType>
    {
        public CombinationKey(NormAreaPatientType normAreaPatientType, AbrStimulusType stimulusType, GenericTransducerType transducerType) : base(normAreaPatientType, stimulusType, transducerType)
        {
        }
    }
}
