/*
 * Holds ABR preset settings for QScreen. The constructor gives a new preset level 35, auto start
 * on, automatic mains frequency, no stimulus during pause and age group -1.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Abr;

public class QScreenAbrPresetConfigurationSetting
{
    public ushort Level { get; set; }

    public bool AutoStart { get; set; }

    public InstrumentMainsFrequencyConfiguration MainsFrequencyConfiguration { get; set; }

    public bool StimulusDuringPause { get; set; }

    public int AgeGroup { get; set; }

    public QScreenAbrPresetConfigurationSetting()
    {
        this.Level                 = 35;
        this.AutoStart             = true;
        this.MainsFrequencyConfiguration = InstrumentMainsFrequencyConfiguration.Auto;
        this.StimulusDuringPause   = false;

        // The AEPS preset starts its ABR age group at 0, while this one starts at -1.
        this.AgeGroup = -1;
    }
}
