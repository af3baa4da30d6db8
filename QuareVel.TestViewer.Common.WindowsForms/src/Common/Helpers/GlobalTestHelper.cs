using QuareVel.TestViewer.Common.WindowsForms.Resources;

namespace QuareVel.TestViewer.Common.WindowsForms.Common.Helpers {
	public static class GlobalTestHelper {
		/// <summary>
		/// Creates a formated Frequency-Text out of a frequency value
		/// </summary>
		/// <param name="frequency">frequency in Hz</param>
		/// <param name="useShortText">short or long text</param>
		/// <returns></returns>
		public static string GetFrequencyText ( int frequency, bool useShortText ) {
			double newFrequency = frequency;

			string frequencyUnit;
			// Frequencies below 1000 keep their value, with the Hz unit or no unit in short form.
			// This includes zero and negative values. From 1000 up the value is divided by 1000,
			// for example 1500 becomes 1.5 with the kHz unit. The final text layout comes from the
			// Common_Unit_Format resource.
			if ( frequency < 1000 ) {
				newFrequency = frequency;
				frequencyUnit = useShortText
					? string.Empty
					: CybeVoResources.Common_Abrevation_Hertz;
			} else {
				newFrequency = frequency / 1000.0;
				frequencyUnit = useShortText
					? CybeVoResources.Common_Abrevation_ShortKiloHertz
					: CybeVoResources.Common_Abrevation_KiloHertz;
			}

			string formatedFrequency = string.Format( CybeVoResources.Common_Unit_Format, newFrequency, frequencyUnit );

			return formatedFrequency;
		}

		/// <summary>
		/// Format value to fit the Patient Test Result data formats
		/// </summary>
		/// <param name="value"></param>
		/// <param name="unit"></param>
		/// <param name="nullDefault"></param>
		/// <returns></returns>
		public static string FormatUnit ( this object value, string unit, string nullDefault = null ) {
			// With no nullDefault, a null value is still formatted. string.Format renders a null
			// argument as empty, so the result contains only the unit part.
			if ( value == null && nullDefault != null ) {
				return nullDefault;
			} else {
				return string.Format( CybeVoResources.Common_Unit_Format, value, unit );
			}
		}
	}
}
