using System;

namespace QuareVel.TrackingManagement.Model
{
    /// <summary>
    /// Enum, welche den Status des Trackings beschreibt.
    /// </summary>
    public enum TrackingStatusType
    {
        /// <summary>
        /// Tracking hat keinen Status zugewiesen bekommen (z.B. bei einem Tracking, das aus einem anderen System importiert wurde)
        /// </summary>
        None,
        /// <summary>
        /// Tracking ist offen und bearbeitbar.
        /// </summary>
        Open,
        /// <summary>
        /// Tracking ist geschlossen.
        /// </summary>
        Closed,
        /// <summary>
        /// Tracking wurde manuell geöffnet.
        /// </summary>
        ManualOpened = 10,
        /// <summary>
        /// Tracking wurde manuell geschlossen.
        /// </summary>
        ManualClosed = 20,
        /// <summary>
        /// Tracking wurde beim Migrieren geöffnet (z.B. von P2 nach P3).
        /// </summary>
        OpenAfterMigration = 110,
        /// <summary>
        /// Tracking wurde beim Migrieren geschlossen (z.B. von P2 nach P3).
        /// </summary>
        ClosedAfterMigration = 120,
    }
}
