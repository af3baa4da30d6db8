namespace QuareVel.JALROVEX.Services.Contracts.AudiologyTestManagement.Abr.NormArea;

using System.Collections.ObjectModel;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr.NormArea;
using QuareVel.AudiologyTestManagement.Contracts.Model;

/// <summary>
/// Provides an interface providing information about normative areas.
/// </summary>
public interface IProvideAbrNormAreaService
{
    /// <summary>
    /// Gets all <see cref="NormAreaSet"/> entities based on the provided parameters.
    /// </summary>
    /// <param name="transducerTypeList">The list of transducer types to be used to create the norm areas with.</param>
    /// <param name="stimulusType">The stimulus type.</param>
    ObservableCollection<NormAreaSet> GetNormAreas(int[] transducerTypeList, AbrStimulusType stimulusType);

    /// <summary>
    /// Gets the <see cref="NormAreaSet"/> for the given <paramref name="normAreaId"/>.
    /// </summary>
    /// <param name="normAreaId">The norm area id.</param>
    NormAreaSet GetNormArea(Guid normAreaId);

    /// <summary>
    /// Gets a <see cref="NormAreaEntity"/> for the given <paramref name="patientType"/>, the <paramref name="probeType"/>, the <paramref name="stimulusType"/> and <paramref name="waveNumber"/>.
    /// </summary>
    /// <param name="patientType">The age group.</param>
    /// <param name="probeType">The probe type.</param>
    /// <param name="stimulusType">The stimulus type.</param>
    /// <param name="waveNumber">The number of the wave, i.e. I, III or V.</param>
    /// <param name="stimulusLevel">The stimulus level.</param>
    NormAreaEntity GetNormArea(NormAreaPatientType patientType, int probeType, AbrStimulusType stimulusType, int waveNumber, int stimulusLevel);

    /// <summary>
    /// Gets <see cref="NormAreaEntity"/> for the given <paramref name="patientType"/>, the abrStimulusType, transducer type and <paramref name="waveNumber"/> based on the provided <paramref name="testInformation"/>.
    /// </summary>
    /// <param name="patientType">The age group.</param>
    /// <param name="testInformation">The test information</param>
    /// <param name="waveNumber">The number of the wave, i.e. I, III or V.</param>
    NormAreaEntity GetNormArea(NormAreaPatientType patientType, ITestInformation testInformation, int waveNumber);
}
