namespace QuareVel.AudiologyTestManagement.Model.Abr
{
    /// <summary>
    /// Defines the operation mode of the markers.
    /// </summary>
    public enum JewettMarkerMode
    {
        /// <summary>
        /// ABR mode.
        /// </summary>
        Abr,

        /// <summary>
        /// eCochG mode.
        /// </summary>
        ECochG,

        /// <summary>
        /// No labeled default markers mode.
        /// </summary>
        NoMarkers,
    }

    namespace NormArea
    {
        /// <summary>
        /// Defines a Jewett Marker.
        /// </summary>
        public static class JewettMarkerName
        {
            /// <summary>
            /// Marker I.
            /// </summary>
            public static readonly string MarkerI = "Ⅰ";

            /// <summary>
            /// Marker III.
            /// </summary>
            public static readonly string MarkerIII = "Ⅲ";

            /// <summary>
            /// Marker V.
            /// </summary>
            public static readonly string MarkerV = "Ⅴ";
        }
    }

    /// <summary>
    /// Defines the state of a JewettMarker. Methods and Properties use a consistent state handling.
    /// </summary>
    public enum JewettMarkerState
    {
        /// <summary>
        /// Marker is inactive.
        /// </summary>
        Inactive,

        /// <summary>
        /// Marker is activated by user (see Abr).
        /// </summary>
        Active,

        /// <summary>
        /// Marker set automatically by the instrument and not by the user; it is drawn with the
        /// AutoSetMarker color. Removed is fixed at 100, so new states can be added before it
        /// without shifting its stored value.
        /// </summary>
        ActiveAutoSetByInstrument,

        /// <summary>
        /// Marker has been removed.
        /// </summary>
        Removed = 100,
    }

}
