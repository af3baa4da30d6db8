/*
 * Holds DPOAE preset settings for QScreen. The constructor sets L2 to 55 with L1 as L2Plus10, test
 * frequencies of 1500, 2000, 3000 and 4000, pass criterion 4, auto stop on, minimum level off, SNR
 * 12 and retest frequencies 0.
 */
namespace QuareVel.InstrumentManagement.Model.Platform.QScreen.MeasurementPreset.Dpoae;

using System.Collections.Generic;

public class QScreenDpoaePresetConfigurationSetting
{
    public ushort L2 { get; set; }

    public L1Values L1 { get; set; }

    public IEnumerable<ushort> Frequecies { get; set; }

    public short PassCriterion { get; set; }

    public bool AutoStop { get; set; }

    public MinLevelValues MinLevel { get; set; }

    public short Snr { get; set; }

    public short RetestFrequencies { get; set; }

    public QScreenDpoaePresetConfigurationSetting()
    {
        this.L2                   = 55;
        this.L1                   = L1Values.L2Plus10;
        // A new array is built for each instance, so two presets never start out sharing one
        // frequency list.
        this.Frequecies           = new[] { (ushort)1500, (ushort)2000, (ushort)3000, (ushort)4000 };
        this.PassCriterion        = 4;
        this.AutoStop             = true;
        this.MinLevel             = MinLevelValues.Off;
        this.Snr                  = 12;
        this.RetestFrequencies    = 0;
    }
}
