namespace QuareVel.JALROVEX.Communication.Contracts.TransportLayer.Model.DataPackage
{
    /// <summary>
    /// One block of a multi-block transfer: a 30-byte header (command, signal, payload size, block
    /// number, total blocks, state, checksum) followed by the payload.
    /// </summary>
    public class BinaryBlockDataPackage
    {
        public static int TransmissionHeaderSize = 30;

        public BinaryBlockDataPackage()
        {
            Id = Guid.NewGuid();
            State = PackageState.PackageRequested;
            PayLoad = new byte[0];
            CheckSum = new byte[16];
        }

        public Guid Id { get; private set; }

        public string Command { get; set; }

        public ushort TransmissionHeaderSignal { get; set; }

        public ushort PayLoadSize { get; set; }

        public ushort BlockNumber { get; set; }

        public ushort TotalBlocks { get; set; }

        public PackageState State { get; set; }

        public byte[] CheckSum { get; set; }

        public byte[] PayLoad { get; set; }
    }
}
