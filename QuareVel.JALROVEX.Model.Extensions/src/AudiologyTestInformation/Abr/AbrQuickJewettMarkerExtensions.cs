/*
 * Maps numbered accessors onto the marker's separately named properties: trace labels 1..16,
 * marker value and flag lists 1..4, and a flat ECochG flag list reshaped as 4 rows by 7 columns
 * through AbrArrayHelper. Getters accept a null marker and return null, an empty array, 0 or
 * Removed; setters ignore a null marker and unknown numbers. The per-trace helpers loop marker
 * numbers 1..n, take index abrTraceNumber from each list, and fill gaps with 0 or Removed. The
 * millisecond lists scale the stored integers by 0.1.
 */
using System;
using System.Linq;
using QuareVel.JALROVEX.Model.AudiologyTestInformation.Abr;

namespace QuareVel.JALROVEX.Model.Extensions.AudiologyTestInformation.Abr
{

	/// <summary>
	/// Extension methods for AbrQuickJewettMarker to add additional functionality that is not present in the base class.
	/// </summary>
	public static class AbrQuickJewettMarkerExtensions
	{
		/// <summary>
		/// The ECochG flags are shaped as 4 rows, one per trace index, each with 7 columns, one per
		/// marker. The getter and the setter use the same two constants.
		/// </summary>
		private const int EcgRowCount = 4;
		private const int EcgColumnCount = 7;

		public static byte[][] GetEcochgValidFlags2D(this AbrQuickJewettMarker abrQuickJewettMarker)
		{
			// With a null marker the helper receives a null list instead of the call being
			// skipped.
			return AbrArrayHelper.MakeJaggedArray<byte>(abrQuickJewettMarker?.EcochgValidFlags, EcgRowCount, EcgColumnCount);
		}

		public static void SetEcochgValidFlags2D(this AbrQuickJewettMarker abrQuickJewettMarker, byte[][] value)
		{
			// turn this into a 1D array
			if (abrQuickJewettMarker == null)
				return;
			// The 2D value is flattened with the same row and column counts and replaces the
			// stored flat list.
			abrQuickJewettMarker.EcochgValidFlags = AbrArrayHelper.Make1DArray<byte>(value, EcgRowCount, EcgColumnCount, 0);
		}

		// TraceLabel<1..16>
		public static String GetTraceLabel(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber)
		{
			// Numbers outside 1..16 fall through to null, the same result as a null marker.
			switch (traceNumber)
			{
				case 1:
					return abrQuickJewettMarker?.AbrTraceLabel1;
				case 2:
					return abrQuickJewettMarker?.AbrTraceLabel2;
				case 3:
					return abrQuickJewettMarker?.AbrTraceLabel3;
				case 4:
					return abrQuickJewettMarker?.AbrTraceLabel4;
				case 5:
					return abrQuickJewettMarker?.AbrTraceLabel5;
				case 6:
					return abrQuickJewettMarker?.AbrTraceLabel6;
				case 7:
					return abrQuickJewettMarker?.AbrTraceLabel7;
				case 8:
					return abrQuickJewettMarker?.AbrTraceLabel8;
				case 9:
					return abrQuickJewettMarker?.AbrTraceLabel9;
				case 10:
					return abrQuickJewettMarker?.AbrTraceLabel10;
				case 11:
					return abrQuickJewettMarker?.AbrTraceLabel11;
				case 12:
					return abrQuickJewettMarker?.AbrTraceLabel12;
				case 13:
					return abrQuickJewettMarker?.AbrTraceLabel13;
				case 14:
					return abrQuickJewettMarker?.AbrTraceLabel14;
				case 15:
					return abrQuickJewettMarker?.AbrTraceLabel15;
				case 16:
					return abrQuickJewettMarker?.AbrTraceLabel16;
			}
			return null;
		}

		public static void SetTraceLabel(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber, String text)
		{
			if (abrQuickJewettMarker == null)
				return;
			// A number outside 1..16 changes nothing.
			switch (traceNumber)
			{
				case 1:
					abrQuickJewettMarker.AbrTraceLabel1 = text;
					return;
				case 2:
					abrQuickJewettMarker.AbrTraceLabel2 = text;
					return;
				case 3:
					abrQuickJewettMarker.AbrTraceLabel3 = text;
					return;
				case 4:
					abrQuickJewettMarker.AbrTraceLabel4 = text;
					return;
				case 5:
					abrQuickJewettMarker.AbrTraceLabel5 = text;
					return;
				case 6:
					abrQuickJewettMarker.AbrTraceLabel6 = text;
					return;
				case 7:
					abrQuickJewettMarker.AbrTraceLabel7 = text;
					return;
				case 8:
					abrQuickJewettMarker.AbrTraceLabel8 = text;
					return;
				case 9:
					abrQuickJewettMarker.AbrTraceLabel9 = text;
					return;
				case 10:
					abrQuickJewettMarker.AbrTraceLabel10 = text;
					return;
				case 11:
					abrQuickJewettMarker.AbrTraceLabel11 = text;
					return;
				case 12:
					abrQuickJewettMarker.AbrTraceLabel12 = text;
					return;
				case 13:
					abrQuickJewettMarker.AbrTraceLabel13 = text;
					return;
				case 14:
					abrQuickJewettMarker.AbrTraceLabel14 = text;
					return;
				case 15:
					abrQuickJewettMarker.AbrTraceLabel15 = text;
					return;
				case 16:
					abrQuickJewettMarker.AbrTraceLabel16 = text;
					return;
			}
		}

		// Jewettx<1/2/3/SN10>ValueList
		public static int GetJewettValue(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, int abrTraceNumber)
		{
			int[] jewettValueList = GetJewettValueList(abrQuickJewettMarker, jewettNumber);
			// A trace index past the end of the list yields 0. A null marker or unknown marker
			// number gives an empty list and also yields 0.
			if (jewettValueList == null || abrTraceNumber >= jewettValueList.Length)
				return 0;
			return jewettValueList[abrTraceNumber];
		}

		// Jewettx<1/2/3/SN10>ValueList
		public static int[] GetJewettValueList(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber)
		{
			if (abrQuickJewettMarker == null)
				return Array.Empty<int>();
			int[] jewettValueList;
			// Value-list numbers are not property suffixes: 1 maps to Jewett1, 2 to Jewett3, 3 to
			// Jewett5 and 4 to JewettSn10.
			switch (jewettNumber)
			{
				case 1:
					jewettValueList = abrQuickJewettMarker.Jewett1ValueList;
					break;
				case 2:
					jewettValueList = abrQuickJewettMarker.Jewett3ValueList;
					break;
				case 3:
					jewettValueList = abrQuickJewettMarker.Jewett5ValueList;
					break;
				case 4:
					jewettValueList = abrQuickJewettMarker.JewettSn10ValueList;
					break;
				default:
					jewettValueList = null;
					break;
			}
			// A null stored list is returned as an empty array, so callers can read Length
			// directly.
			return jewettValueList ?? new int[0];
		}

		// Jewettx<1/2/3/SN10>ValueList
		public static void SetJewettValueList(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, int[] jewettValueList)
		{
			if (abrQuickJewettMarker == null)
				return;
			switch (jewettNumber)
			{
				case 1:
					abrQuickJewettMarker.Jewett1ValueList = jewettValueList;
					break;
				case 2:
					abrQuickJewettMarker.Jewett3ValueList = jewettValueList;
					break;
				case 3:
					abrQuickJewettMarker.Jewett5ValueList = jewettValueList;
					break;
				case 4:
					abrQuickJewettMarker.JewettSn10ValueList = jewettValueList;
					break;
			}
		}

		public static int[] GetJewettValuesForTrace(this AbrQuickJewettMarker abrQuickJewettMarker, int abrTraceNumber, int numberOfJewettsPerTrace)
		{
			// Slot k-1 holds marker k at the given trace. Example: 4 markers for trace 2 give
			// Jewett1[2], Jewett3[2], Jewett5[2] and JewettSn10[2]. A count above 4 leaves the
			// extra slots at 0.
			var jewettValues = new int[numberOfJewettsPerTrace];
			for (var jewettNumber = 1; jewettNumber <= numberOfJewettsPerTrace; jewettNumber++)
				jewettValues[jewettNumber - 1] = GetJewettValue(abrQuickJewettMarker, jewettNumber, abrTraceNumber);
			return jewettValues;
		}

		// Jewettx<1/2/3/SN10>ValidFlags
		public static byte[] GetJewettValidFlagList(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber)
		{
			if (abrQuickJewettMarker == null)
				return Array.Empty<byte>();
			byte[] jewettValidFlags;
			// Flag-list numbers map to the suffixes 1, 2 and 3 directly, and 4 maps to JewettSn10,
			// unlike the value lists.
			switch (jewettNumber)
			{
				case 1:
					jewettValidFlags = abrQuickJewettMarker.Jewett1ValidFlags;
					break;
				case 2:
					jewettValidFlags = abrQuickJewettMarker.Jewett2ValidFlags;
					break;
				case 3:
					jewettValidFlags = abrQuickJewettMarker.Jewett3ValidFlags;
					break;
				case 4:
					jewettValidFlags = abrQuickJewettMarker.JewettSn10ValidFlags;
					break;
				default:
					jewettValidFlags = null;
					break;
			}
			return jewettValidFlags ?? new byte[0];
		}

		// Jewettx<1/2/3/SN10>ValidFlags
		public static void SetJewettValidFlags(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, byte[] jewettValidFlags)
		{
			if (abrQuickJewettMarker == null)
				return;
			switch (jewettNumber)
			{
				case 1:
					abrQuickJewettMarker.Jewett1ValidFlags = jewettValidFlags;
					break;
				case 2:
					abrQuickJewettMarker.Jewett2ValidFlags = jewettValidFlags;
					break;
				case 3:
					abrQuickJewettMarker.Jewett3ValidFlags = jewettValidFlags;
					break;
				case 4:
					abrQuickJewettMarker.JewettSn10ValidFlags = jewettValidFlags;
					break;
			}
		}

		public static JewettMarkerState GetJewettValidFlag(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, int abrTraceNumber)
		{
			byte[] jewettValidFlags = GetJewettValidFlagList(abrQuickJewettMarker, jewettNumber);
			// A missing flag counts as Removed. A stored byte is cast straight to the enum without
			// a range check.
			return (jewettValidFlags == null || abrTraceNumber >= jewettValidFlags.Length) ? JewettMarkerState.Removed : (JewettMarkerState)jewettValidFlags[abrTraceNumber];
		}

		public static JewettMarkerState[] GetJewettValidFlagsForTrace(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber, int numberOfJewettsPerTrace)
		{
			// Slot k-1 holds the flag of marker k at the given trace, built the same way as
			// GetJewettValuesForTrace.
			var jewettValues = new JewettMarkerState[numberOfJewettsPerTrace];
			for (var jewettNumber = 1; jewettNumber <= numberOfJewettsPerTrace; jewettNumber++)
				jewettValues[jewettNumber - 1] = GetJewettValidFlag(abrQuickJewettMarker, jewettNumber, traceNumber);
			return jewettValues;
		}

		public static JewettMarkerState[] GetECochGValidFlagsForTrace(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber, int numberOfJewettsPerTrace)
		{
			var returnValue = new JewettMarkerState[numberOfJewettsPerTrace];
			int copiedCount = 0;

			// Here traceNumber selects a row of the 4x7 flag array, and the row's entries are per
			// marker.
			var ecochgValidFlags = abrQuickJewettMarker.GetEcochgValidFlags2D();
			if (ecochgValidFlags != null && traceNumber < ecochgValidFlags.Length)
			{
				var ecochgValidFlagForTrace = ecochgValidFlags[traceNumber];
				if (ecochgValidFlagForTrace != null)
				{
					// The copy stops at the shorter of the requested count and the row length.
					var count = Math.Min(numberOfJewettsPerTrace, ecochgValidFlagForTrace.Length);
					for (var index = 0; index < count; ++index)
						returnValue[index] = (JewettMarkerState)ecochgValidFlagForTrace[index];
					copiedCount = count;
				}
			}
			// Slots not copied become Removed, including all slots when the row or the whole array
			// is absent. Example: a 7-flag row asked for 9 gives 7 copied flags and 2 Removed.
			for (var index = copiedCount; index < numberOfJewettsPerTrace; ++index)
				returnValue[index] = JewettMarkerState.Removed;
			return returnValue;
		}

		public static float[] GetJewett1MsValueList(this AbrQuickJewettMarker abrQuickJewettMarker)
		{
			return JewettValuesToFloatArray(abrQuickJewettMarker, 1);
		}

		public static float[] GetJewett3MsValueList(this AbrQuickJewettMarker abrQuickJewettMarker)
		{
			// Number 2 reads Jewett3ValueList, so the name and the argument match.
			return JewettValuesToFloatArray(abrQuickJewettMarker, 2);
		}

		public static float[] GetJewett5MsValueList(this AbrQuickJewettMarker abrQuickJewettMarker)
		{
			// Number 3 reads Jewett5ValueList.
			return JewettValuesToFloatArray(abrQuickJewettMarker, 3);
		}

		private static float[] JewettValuesToFloatArray(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber)
		{
			var values = GetJewettValueList(abrQuickJewettMarker, jewettNumber);
			// Each stored integer is in tenths. Example: 25 becomes 2.5f. An empty list gives an
			// empty array.
			return values == null ? Array.Empty<float>() : values.Select(value => value * 0.1f).ToArray();
		}
	}
}
