/*
 * Holds ASSR preset settings for QScreen. Its constructor defaults are level 35, auto start on,
 * automatic mains frequency, no stimulus during pause, pass criterion 2 and measuring time 360.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Assr;

public class QScreenAssrPresetConfigurationSetting
{
    public ushort Level { get; set; }

    public bool AutoStart { get; set; }

    public InstrumentMainsFrequencyConfiguration MainsFrequencyConfiguration { get; set; }

    public bool StimulusDuringPause { get; set; }

    public ushort PassCriterion { get; set; }

    /// <summary>
    /// As a ushort this ranges from 0 to 65535, and the default of 360 lies well inside that range.
    /// </summary>
    public ushort MeasuringTime { get; set; }

    public QScreenAssrPresetConfigurationSetting()
    {
        this.Level                     = 35;
        this.AutoStart                 = true;
        this.MainsFrequencyConfiguration = InstrumentMainsFrequencyConfiguration.Auto;
        this.StimulusDuringPause       = false;
        this.PassCriterion             = 2;
        this.MeasuringTime             = 360;
    }
}
