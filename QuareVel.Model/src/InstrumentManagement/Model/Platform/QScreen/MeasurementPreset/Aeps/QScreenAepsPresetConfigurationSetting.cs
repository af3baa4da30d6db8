/*
 * Holds combined ABR and ASSR preset settings for a QScreen AEPS measurement. The constructor
 * fills every property: auto start on, automatic mains frequency, no stimulus during pause, and
 * level 35 for both ABR and ASSR.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Aeps;

public class QScreenAepsPresetConfigurationSetting
{
    public bool StimulusDuringPause { get; set; }

    public bool AutoStart { get; set; }

    public InstrumentMainsFrequencyConfiguration MainsFrequencyConfiguration { get; set; }

    /// <summary>
    /// Uses the same default level of 35 as the standalone ABR preset, but the age group below
    /// starts at 0 rather than -1.
    /// </summary>
    public ushort AbrLevel { get; set; }

    /// <summary>
    ///     the ABR age group
    /// </summary>
    public int AbrAgeGroup { get; set; }

    public ushort AssrLevel { get; set; }

    /// <summary>
    /// The ASSR defaults here (level 35, pass criterion 2, measuring time 360) match
    /// QScreenAssrPresetConfigurationSetting, so new AEPS and ASSR presets start out alike.
    /// </summary>
    public ushort AssrPassCriterion { get; set; }

    public ushort AssrMeasuringTime { get; set; }

    public QScreenAepsPresetConfigurationSetting()
    {
        // GENERAL
        this.MainsFrequencyConfiguration = InstrumentMainsFrequencyConfiguration.Auto;
        this.StimulusDuringPause         = false;
        this.AutoStart                   = true;
        this.AbrLevel                    = 35;
        this.AbrAgeGroup                 = 0; // Neonat
        this.AssrLevel                   = 35;
        this.AssrPassCriterion           = 2;
        this.AssrMeasuringTime           = 360;

        this.AbrAgeGroup = 0; // Neonat
    }
}
