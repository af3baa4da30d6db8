/*
 * Maps each combination of patient type, stimulus type and transducer type to a norm area id.
 */
using QuareVel.AudiologyTestManagement.Model.Abr;
using QuareVel.AudiologyTestManagement.Model.Abr.NormArea;
using QuareVel.TransducerManagement.Model;
using System;
using System.Collections.Generic;

namespace QuareVel.TestViewer.Abr.Model.NormArea
{
    internal class NormAreaMap : Dictionary<CombinationKey, Guid>
    {
        /// <summary>
        /// Adds one entry for each of the four transducer types and returns this map, so calls can
        /// be chained. Dictionary.Add throws on a key already present, so repeating a patient and
        /// stimulus pair throws, and entries added before the throw stay in the map.
        /// </summary>
        public NormAreaMap AddEntries(NormAreaPatientType patientType, AbrStimulusType stimulusType, Guid headPhoneId, Guid insertEarPhoneId, Guid earProbeId, Guid boneId)
        {
            AddEntry(patientType, stimulusType, GenericTransducerType.Headphone, headPhoneId);
            AddEntry(patientType, stimulusType, GenericTransducerType.InsertEarPhone, insertEarPhoneId);
            AddEntry(patientType, stimulusType, GenericTransducerType.EarProbe, earProbeId);
            AddEntry(patientType, stimulusType, GenericTransducerType.BoneConductor, boneId);
            return this;
        }

        private void AddEntry(NormAreaPatientType normAreaPatientType, AbrStimulusType stimulusType, GenericTransducerType transducerType, Guid normAreaId)
        {
            this.Add(new CombinationKey(normAreaPatientType, stimulusType, transducerType), normAreaId);
        }
    }
}
