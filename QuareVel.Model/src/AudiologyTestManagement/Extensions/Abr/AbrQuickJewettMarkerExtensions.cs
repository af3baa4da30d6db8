using System.Linq;
using QuareVel.AudiologyTestManagement.Model.Abr;

namespace QuareVel.AudiologyTestManagement.Extensions.Abr
{
    /// <summary>
    /// The extensions for the calculated Jewett values.
    /// </summary>
    public static class AbrQuickJewettMarkerExtensions
    {
        /// <summary>
        /// EcochG flags are stored flat as 4 rows of 7, which is 28 bytes.
        /// </summary>
        private const int EcgRowCount = 4;
        private const int EcgColumnCount = 7;

        /// <summary>
        /// Get the ecoChg valid flags that contains a two-dimensional byte array.
        /// </summary>
        /// <returns>
        /// A two-dimensional byte array of ecoChg valid flags when available; otherwise null.
        /// </returns>
        public static byte[][] GetEcochgValidFlags2D(this AbrQuickJewettMarker abrQuickJewettMarker)
        {
            return AbrArrayHelper.MakeJaggedArray(abrQuickJewettMarker.EcochgValidFlags, EcgRowCount, EcgColumnCount);
        }

        /// <summary>
        /// Set the two-dimensional ecoChg valid flags to the object.
        /// </summary>
        /// <param name="value">
        /// The ecoChg valid flags to set.
        /// </param>
        public static void SetEcochgValidFlags2D(this AbrQuickJewettMarker abrQuickJewettMarker, byte[][] value)
        {
            // A null value, or rows that are short, are stored as zero flags. Anything beyond 4 by
            // 7 is dropped.
            abrQuickJewettMarker.EcochgValidFlags = AbrArrayHelper.Make1DArray(value, EcgRowCount, EcgColumnCount, (byte)0);
        }

        /// <summary>
        /// Get the specific ABR trace label with the given trace number.
        /// </summary>
        /// <param name="traceNumber">
        /// The trace number to get the corresponding ABR trace label for.
        /// </param>
        /// <returns>
        /// The ABR trace label with the given trace number if the specified trace exists; otherwise null.
        /// </returns>
        public static string GetTraceLabel(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber)
        {
            // Trace numbers start at 1 and go up to 16; any other number gives null.
            switch (traceNumber)
            {
                case 1:
                    return abrQuickJewettMarker.AbrTraceLabel1;
                case 2:
                    return abrQuickJewettMarker.AbrTraceLabel2;
                case 3:
                    return abrQuickJewettMarker.AbrTraceLabel3;
                case 4:
                    return abrQuickJewettMarker.AbrTraceLabel4;
                case 5:
                    return abrQuickJewettMarker.AbrTraceLabel5;
                case 6:
                    return abrQuickJewettMarker.AbrTraceLabel6;
                case 7:
                    return abrQuickJewettMarker.AbrTraceLabel7;
                case 8:
                    return abrQuickJewettMarker.AbrTraceLabel8;
                case 9:
                    return abrQuickJewettMarker.AbrTraceLabel9;
                case 10:
                    return abrQuickJewettMarker.AbrTraceLabel10;
                case 11:
                    return abrQuickJewettMarker.AbrTraceLabel11;
                case 12:
                    return abrQuickJewettMarker.AbrTraceLabel12;
                case 13:
                    return abrQuickJewettMarker.AbrTraceLabel13;
                case 14:
                    return abrQuickJewettMarker.AbrTraceLabel14;
                case 15:
                    return abrQuickJewettMarker.AbrTraceLabel15;
                case 16:
                    return abrQuickJewettMarker.AbrTraceLabel16;
            }

            return null;
        }

        /// <summary>
        /// Set the ABR trace label with the given trace number to the object.
        /// </summary>
        /// <param name="traceNumber">
        /// The corresponding trace number to set the ABR trace label for.
        /// </param>
        /// <param name="text">
        /// The ABR trace label to set.
        /// </param>
        public static void SetTraceLabel(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber, string text)
        {
            // Trace numbers outside 1 to 16 are ignored with no error.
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

        /// <summary>
        /// Get the Jewett masker value with the given jewett number for the trace with the given ABR trace number.
        /// </summary>
        /// <param name="abrQuickJewettMarker">
        /// The ABR QuickJewett marker to get the jewett value from.
        /// </param>
        /// <param name="jewettNumber">
        /// The Jewett number to get the corresponding value for.
        /// </param>
        /// <param name="abrTraceNumber">
        /// The ABR trace number to get the Jewett value for.
        /// </param>
        /// <returns>
        /// The Jewett value with the given jewett number for the specified trace if such trace exists; otherwise 0.
        /// </returns>
        public static int GetJewettValue(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, int abrTraceNumber)
        {
            // The trace number is used as a zero-based index into the list here, unlike the
            // 1-based trace labels.
            int[] jewettValueList = GetJewettValueList(abrQuickJewettMarker, jewettNumber);

            // A negative trace number would throw, because only the upper bound is checked.
            if (jewettValueList != null && abrTraceNumber < jewettValueList.Length)
            {
                return jewettValueList[abrTraceNumber];
            }

            return 0;
        }

        /// <summary>
        /// Get the Jewett markers with the given Jewett number in the range from 0 to 399 in milliseconds.
        /// </summary>
        /// <param name="jewettNumber">
        /// The Jewett number to get.
        /// </param>
        /// <returns>
        /// The Jewett markers with the given Jewett number if they are available; otherwise <see cref="System.Array.Empty{Int32}"/>.
        /// </returns>
        public static int[] GetJewettValueList(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber)
        {
            int[] result;
            // Jewett numbers 1 to 4 select a list; any other number gives an empty array, never
            // null.
            switch (jewettNumber)
            {
                case 1:
                    result = abrQuickJewettMarker.Jewett1ValueList;
                    break;
                case 2:
                    result = abrQuickJewettMarker.Jewett3ValueList;
                    break;
                case 3:
                    result = abrQuickJewettMarker.Jewett5ValueList;
                    break;
                case 4:
                    result = abrQuickJewettMarker.JewettSn10ValueList;
                    break;
                default:
                    result = null;
                    break;
            }

            return result ?? new int[0];
        }

        /// <summary>
        /// Set the Jewett markers with the given Jewett number in the range from 0 to 399 in milliseconds.
        /// </summary>
        /// <param name="jewettNumber">
        /// The Jewett number to set the value list for.
        /// </param>
        /// <param name="jewettValueList">
        /// The Jewett value list to set.
        /// </param>
        public static void SetJewettValueList(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, int[] jewettValueList)
        {
            // Jewett numbers other than 1 to 4 are ignored with no error.
            switch (jewettNumber)
            {
                case 1:
                    abrQuickJewettMarker.Jewett1ValueList = jewettValueList;
                    return;
                case 2:
                    abrQuickJewettMarker.Jewett3ValueList = jewettValueList;
                    return;
                case 3:
                    abrQuickJewettMarker.Jewett5ValueList = jewettValueList;
                    return;
                case 4:
                    abrQuickJewettMarker.JewettSn10ValueList = jewettValueList;
                    return;
            }
        }

        /// <summary>
        /// Get the Jewett markers with the given ABR trace number in the range from 0 to 400 in milliseconds.
        /// </summary>
        /// <param name="abrQuickJewettMarker">
        /// The ABR QuickJewett marker to get the Jewett markers from.
        /// </param>
        /// <param name="abrTraceNumber">
        /// The ABR trace number to get the corresponding Jewett markers for.
        /// </param>
        /// <returns>
        /// The Jewett markers with the specified trace; 0 for each marker that is not available.
        /// </returns>
        public static int[] GetJewettValuesForTrace(this AbrQuickJewettMarker abrQuickJewettMarker, int abrTraceNumber, int numberOfJewettsPerTrace)
        {
            var result = new int[numberOfJewettsPerTrace];
            // Jewett numbers start at 1, so slot i - 1 holds Jewett number i. Missing values come
            // back as 0.
            for (var i = 1; i <= numberOfJewettsPerTrace; i++)
            {
                result[i - 1] = abrQuickJewettMarker.GetJewettValue(i, abrTraceNumber);
            }

            return result;
        }

        /// <summary>
        /// Get the Jewett valid flag with the given Jewett number.
        /// </summary>
        /// <param name="jewettNumber">
        /// The Jewett number to get the valid flag with.
        /// </param>
        /// <returns>
        /// The Jewett valid flag with the given jewett number if available; otherwise <see cref="System.Array.Empty{Byte}"/>.
        /// </returns>
        public static byte[] GetJewettValidFlagList(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber)
        {
            byte[] result;

            // Jewett numbers 1 to 4 select a flag list; any other number gives an empty array,
            // never null.
            switch (jewettNumber)
            {
                case 1:
                    result = abrQuickJewettMarker.Jewett1ValidFlags;
                    break;
                case 2:
                    result = abrQuickJewettMarker.Jewett2ValidFlags;
                    break;
                case 3:
                    result = abrQuickJewettMarker.Jewett3ValidFlags;
                    break;
                case 4:
                    result = abrQuickJewettMarker.JewettSn10ValidFlags;
                    break;
                default:
                    result = null;
                    break;
            }

            return result ?? new byte[0];
        }

        /// <summary>
        /// Set the Jewett valid flags with the given Jewett number.
        /// </summary>
        /// <param name="jewettNumber">
        /// The Jewett number to set the Jewett valid flag list for.
        /// </param>
        /// <param name="jewettValidFlags">
        /// The Jewett vlid flag list to set.
        /// </param>
        public static void SetJewettValidFlags(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, byte[] jewettValidFlags)
        {
            switch (jewettNumber)
            {
                case 1:
                    abrQuickJewettMarker.Jewett1ValidFlags = jewettValidFlags;
                    return;
                case 2:
                    abrQuickJewettMarker.Jewett2ValidFlags = jewettValidFlags;
                    return;
                case 3:
                    abrQuickJewettMarker.Jewett3ValidFlags = jewettValidFlags;
                    return;
                case 4:
                    abrQuickJewettMarker.JewettSn10ValidFlags = jewettValidFlags;
                    return;
            }
        }

        /// <summary>
        /// Get the Jewett valid flag with the given Jewett number for the trace with the given ABR trace number.
        /// </summary>
        /// <param name="jewettNumber">
        /// The Jewett number to check.
        /// </param>
        /// <param name="abrTraceNumber">
        /// The ABR trace number to get the Jewett valid flags for.
        /// </param>
        /// <returns>
        /// The Jewett valid flag with the given jewett number for the specified trace if such trace exists; otherwise <see cref="JewettMarkerState.Removed "/>.
        /// </returns>
        public static JewettMarkerState GetJewettValidFlag(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber, int abrTraceNumber)
        {
            var jewettValidFlags = GetJewettValidFlagList(abrQuickJewettMarker, jewettNumber);

            // A trace number beyond the flag list, or a Jewett number with no list, reads as
            // Deleted.
            if (abrTraceNumber < jewettValidFlags.Length)
            {
                return (JewettMarkerState)jewettValidFlags[abrTraceNumber];
            }

            return JewettMarkerState.Removed;
        }

        /// <summary>
        /// Get the Jewett valid flags for the trace with the given ABR trace number.
        /// </summary>
        /// <param name="abrQuickJewettMarker">
        /// The ABR QuickJewett marker to get the Jewett valid flags from.
        /// </param>
        /// <param name="traceNumber">
        /// The trace number to get the corresponding Jewett valid flags for.
        /// </param>
        /// <returns>
        /// The Jewett valid flags with the specified trace if such trace exists; otherwise <see cref="JewettMarkerState.Removed "/>.
        /// </returns>
        public static JewettMarkerState[] GetJewettValidFlagsForTrace(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber, int numberOfJewettsPerTrace)
        {
            var jewettMarkerStates = new JewettMarkerState[numberOfJewettsPerTrace];

            for (var i = 1; i <= numberOfJewettsPerTrace; i++)
            {
                jewettMarkerStates[i - 1] = GetJewettValidFlag(abrQuickJewettMarker, i, traceNumber);
            }

            return jewettMarkerStates;
        }

        /// <summary>
        /// Get the list of EC/HG jewett marker valid flags for the trace with the given trace number.
        /// In case a specific jewett marker valid flag is not available, the value <see cref="JewettMarkerState.Removed "/> is returned.
        /// </summary>
        /// <param name="abrQuickJewettMarker">
        /// The ABR QuickJewett marker to get the Jewett valid flags from.
        /// </param>
        /// <param name="traceNumber">
        /// The trace number to get the corresponding Jewett valid flags for.
        /// </param>
        /// <returns>
        /// The list of Jewett valid flags with the specified trace.
        /// </returns>
        public static JewettMarkerState[] GetECochGValidFlagsForTrace(this AbrQuickJewettMarker abrQuickJewettMarker, int traceNumber, int numberOfJewettsPerTrace)
        {
            var ecochgValidFlagList = new JewettMarkerState[numberOfJewettsPerTrace];

            // count marks how many slots came from stored flags; the rest are filled as Deleted
            // below.
            var count = 0;
            var eCochGValidFlags2D = abrQuickJewettMarker.GetEcochgValidFlags2D();
            // The 2D view is null when there are no stored flags, and its rows are null when there
            // are fewer than 28 flags.
            if (eCochGValidFlags2D != null && traceNumber < eCochGValidFlags2D.Length)
            {
                var ecochgValidFlags = eCochGValidFlags2D[traceNumber];
                if (ecochgValidFlags != null)
                {
                    // At most 7 stored flags exist per trace. Asking for more Jewetts per trace
                    // gets Deleted for the extra slots.
                    var length = System.Math.Min(numberOfJewettsPerTrace, ecochgValidFlags.Length);
                    for (var i = 0; i < length; i++)
                    {
                        ecochgValidFlagList[i] = (JewettMarkerState)ecochgValidFlags[i];
                    }

                    count = length;
                }
            }

            for (var i = count; i < numberOfJewettsPerTrace; ++i)
            {
                ecochgValidFlagList[i] = JewettMarkerState.Removed;
            }

            return ecochgValidFlagList;
        }

        /// <summary>
        /// Get the Jewett marker with the given Jewett number in the range from 0 to 39.9 in milliseconds.
        /// </summary>
        /// <returns>
        /// The Jewett marker with the given Jewett number if the it is available; otherwise <see cref="System.Array.Empty{Single}"/>.
        /// </returns>
        public static float[] GetJewett1MsValueList(this AbrQuickJewettMarker abrQuickJewettMarker)
        {
            return JewettValuesToFloatArray(abrQuickJewettMarker, 1);
        }

        /// <summary>
        /// Get the Jewett marker with the given Jewett number in the range from 0 to 400 in milliseconds.
        /// </summary>
        /// <returns>
        /// The Jewett marker with the given Jewett number if the it is available; otherwise <see cref="System.Array.Empty{Single}"/>.
        /// </returns>
        public static float[] GetJewett3MsValueList(this AbrQuickJewettMarker abrQuickJewettMarker)
        {
            return JewettValuesToFloatArray(abrQuickJewettMarker, 2);
        }

        /// <summary>
        /// Get the Jewett marker with the given Jewett number in the range from 0 to 400 in milliseconds.
        /// </summary>
        /// <returns>
        /// The Jewett marker with the given Jewett number if the it is available; otherwise <see cref="System.Array.Empty{Single}"/>.
        /// </returns>
        public static float[] GetJewett5MsValueList(this AbrQuickJewettMarker abrQuickJewettMarker)
        {
            return JewettValuesToFloatArray(abrQuickJewettMarker, 3);
        }

        private static float[] JewettValuesToFloatArray(this AbrQuickJewettMarker abrQuickJewettMarker, int jewettNumber)
        {
            // Stored values are in tenths of a millisecond. Example: a stored 57 gives 5.7 ms.
            return abrQuickJewettMarker.GetJewettValueList(jewettNumber).Select(i => i * 0.1f).ToArray();
        }
    }
}
