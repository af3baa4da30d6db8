/*
 * Builds one audiogram symbol code per threshold of a Magic audio test. The base code depends on
 * the ear and the transducer, and thresholds of 75 or more switch to a matching overdriven code.
 */
using QuareVel.JALROVEX.Model.AudiologyTestInformation;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Magic.Audio;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Magic.Audio;

public static class MagicAudioTestInformationExtensions
{
    public static int[]? GetAudiogramSymbolList(this MagicAudioTestInformation magicAudioTestInformation)
    {
        if (magicAudioTestInformation is null)
            throw new ArgumentNullException(nameof(magicAudioTestInformation));

        var baseValue = magicAudioTestInformation.Ear == DeviceEarCode.BothEars ? 1 : 0;

        if (magicAudioTestInformation.TransducerTypeList is not null &&
            magicAudioTestInformation.TransducerTypeList.Length == 1)
        {
            // This check runs after the ear check, so a single transducer of type 2929 or 2930
            // also replaces the both-ears code 1.
            if (magicAudioTestInformation.TransducerTypeList[0] is 2929 or 2930)
                baseValue = 10; // 10 are bone conduction symbols
        }


        // A null input throws, but a missing threshold list returns null rather than an empty
        // array.
        if (magicAudioTestInformation.AudiogramThresholdList2 is null) return null;
            
        var symbolArray = new int[magicAudioTestInformation.AudiogramThresholdList2.Length];

        for (var i = 0; i < symbolArray.Length; i++)
        {
            symbolArray[i] = baseValue;
            // Example: one ear, a single transducer 2930 and thresholds [40, 80] give [10, 22].
            if (magicAudioTestInformation.AudiogramThresholdList2[i] >= 75)
            {
                // Transducer overdriven symbol
                switch (baseValue)
                {
                    case 1:
                        symbolArray[i] = 12;
                        break;
                    case 0:
                        symbolArray[i] = 11;
                        break;
                    case 10:
                        symbolArray[i] = 22;
                        break;
                }

            }

        }

        return symbolArray;

    }
}
