/*
 * Pairs a norm-area patient type with an ABR stimulus type as an immutable tuple, which inherits
 * Tuple's value-based equality and hashing.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using System;

namespace QuareVel.TestViewer.Abr.Viewer
{
    internal class PatientStimulusTuple : Tuple<NormAreaPatientType, AbrStimulusType>
    {
        internal PatientStimulusTuple(NormAreaPatientType patientType, AbrStimulusType stimulusType) : base(
            patientType, stimulusType)
        {
        }
    }
}
