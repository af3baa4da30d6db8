/*
 * Picks an audiogram symbol index for each threshold of a MAGIC audio test. A base index comes
 * from the ear and the transducer, and it is swapped for another index wherever the threshold
 * reaches 75.
 */
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Magic.Audio;

namespace QuareVel.AudiologyTestManagement.Extensions.Magic.Audio
{
	public static class MagicAudioTestInformationExtensions
	{
		public static int[] GetAudiogramSymbolList(this MagicAudioTestInformation magicAudioTestInformation)
		{
			// The base index is 1 for both ears and 0 otherwise. A single transducer of type 2929
			// or 2930 overrides it with 10.
			int transducerIndex = magicAudioTestInformation.Ear == DeviceEarCode.BothEars ? 1 : 0;
			if (magicAudioTestInformation.TransducerTypeList != null &&
				magicAudioTestInformation.TransducerTypeList.Length == 1 &&
				(magicAudioTestInformation.TransducerTypeList[0] == 2929
				|| magicAudioTestInformation.TransducerTypeList[0] == 2930))
			{
				transducerIndex = 10; // Bone conduction. no arrow
			}

			if (magicAudioTestInformation.AudiogramThresholdList2 == null)
			{
				return null;
			}

			int[] symbolIndexes = new int[magicAudioTestInformation.AudiogramThresholdList2.Length];
			for (int index = 0; index < symbolIndexes.Length; index++)
			{
				symbolIndexes[index] = transducerIndex;
				if (magicAudioTestInformation.AudiogramThresholdList2[index] >= 75) //NR
				{
					// For example, a threshold of 80 maps 0 to 11 for a single ear and 1 to 12 for
					// both ears.
					switch (transducerIndex)
					{
						case 1:
							symbolIndexes[index] = 12;
							break;
						case 0:
							symbolIndexes[index] = 11;
							break;
						case 10: // Bone conduction
							symbolIndexes[index] = 22;
							break;
					}
				}
			}

			return symbolIndexes;
		}
	}
}
