namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.JALROVEX.Model.TransducerInformation;

/// <summary>
/// Gets the mapping between the abr characteristics and the related norm area id.
/// </summary>
public class NormAreaMap
    : Dictionary<(NormAreaPatientType normAreaPatientType, AbrStimulusType stimulusType, AsagGenericTransducerType transducerType), Guid>
{
    /// <summary>
    /// Adds all possible norm area id options based on the given information.
    /// </summary>
    /// <param name="patientType">The age group of norm area data.</param>
    /// <param name="stimulusType">The stimulus type.</param>
    /// <param name="headPhoneId">The headphones.</param>
    /// <param name="insertEarPhoneId">The insert ear phones.</param>
    /// <param name="earProbeId">The earprobes.</param>
    /// <param name="boneId">The bone transducer.</param>
    public NormAreaMap AddEntries(NormAreaPatientType patientType, AbrStimulusType stimulusType, Guid headPhoneId,
                                  Guid insertEarPhoneId, Guid earProbeId, Guid boneId)
    {
        // One entry per transducer type, so each call adds exactly four keys for the given patient
        // and stimulus type.
        AddEntry(patientType, stimulusType, AsagGenericTransducerType.Headphone, headPhoneId);
        AddEntry(patientType, stimulusType, AsagGenericTransducerType.InsertEarPhone, insertEarPhoneId);
        AddEntry(patientType, stimulusType, AsagGenericTransducerType.EarProbe, earProbeId);
        AddEntry(patientType, stimulusType, AsagGenericTransducerType.BoneConductor, boneId);

        // Returning the map lets callers chain AddEntries for every patient and stimulus
        // combination.
        return this;
    }

    private void AddEntry(NormAreaPatientType normAreaPatientType, AbrStimulusType stimulusType, AsagGenericTransducerType transducerType, Guid normAreaId)
    {
        // Dictionary.Add throws ArgumentException on a duplicate key, so calling AddEntries twice
        // with the same patient and stimulus type fails partway, after earlier entries have
        // already been added.
        Add((normAreaPatientType, stimulusType, transducerType), normAreaId);
    }
}
