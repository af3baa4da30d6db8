/*
 * Data holder for one block of a transmission, read field by field by the raw package creator when
 * it builds the byte frame.
 */
using System;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage
{
    public class BinaryBlockDataPackage
    {
        #region Fields

        /// <summary>
        /// If each header number converts to two bytes, a four-character command, five numbers and
        /// a 16-byte checksum give 4 + 10 + 16 = 30.
        /// </summary>
        public static int TransmissionHeaderSize = 30;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Command stays null here and must be set before the package is converted, because
        /// ASCII-encoding a null string throws.
        /// </summary>
        public BinaryBlockDataPackage()
        {
            Id = Guid.NewGuid();
            TransmissionHeaderSignal = 0;
            BlockNumber = 0;
            TotalBlocks = 0;
            State = PackageState.PackageRequested;
            PayLoad = new byte[0];
            CheckSum = new byte[16];
        }

        #endregion Constructors

        #region Properties

        public Guid Id { get; private set; }

        public string Command { get; set; }

        public ushort TransmissionHeaderSignal { get; set; }

        public ushort BlockSize { get; set; }

        public ushort BlockNumber { get; set; }

        public ushort TotalBlocks { get; set; }

        public PackageState State { get; set; }

        public byte[] CheckSum { get; set; }

        public byte[] PayLoad { get; set; }

        #endregion Properties
    }
}
