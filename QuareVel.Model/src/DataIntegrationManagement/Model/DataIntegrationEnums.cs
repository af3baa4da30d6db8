namespace QuareVel.DataIntegrationManagement.Model
{
    /// <summary>
    /// Defines the quality of a client connection.
    /// </summary>
    public enum ConnectionQualityType
    {
        /// <summary>
        /// The quality of the connection is not known.
        /// </summary>
        Unspecific = 0,

        WirelessNoConnection = 1,

        WirelessLowConnection = 2,

        WirelessMediumConnection = 3,

        WirelessHighConnection = 4
    }

    /// <summary>
    /// Defines the result of a data integration request.
    /// </summary>
    public enum DataIntegrationRequestResult
    {
        /// <summary>
        /// Codes 0 to 6 are specific rejection reasons; 255 covers any other failure.
        /// </summary>
        Successfully = 0,

        InvalidManufacturer = 1,

        InvalidSenderId = 2,

        DuplicateTransmissionId = 3,

        InvalidTransmissionId = 4,

        TooManyPackages = 5,

        EmptyRawDataPackage = 6,

        UnknownError = 255
    }

    /// <summary>
    /// Defines the consistency of a data integration request.
    /// </summary>
    public enum RequestConsistency
    {
        /// <summary>
        /// Gaps in the numbering (1, and 11 to 19) are unused, and the stored numbers must stay
        /// fixed.
        /// </summary>
        Consistent = 0,

        NoDataPackages = 2,

        ToManyDataPackages = 3,

        NotEnoughDataPackages = 4,

        BrokenPackageSequence = 5,

        MissingDataIntegrationPackage = 6,

        InvalidRawData = 7,

        InvalidCheckSum = 8,

        NoPluginFound = 9,

        InvalidPluginSignature = 10,

        UnconfirmedClientData = 20,

        Unknown = 255
    }

    /// <summary>
    /// Defines the processing state of a data integration request.
    /// </summary>
    public enum RequestProcessingState
    {
        /// <summary>
        /// These numbers are not in processing order. ProcessingWarning is 40 while Finished is 3,
        /// so the values must not be compared to judge progress.
        /// </summary>
        UnProcessed = 0,

        Processing = 1,

        ProcessingFailure = 2,

        ProcessingWarning = 40,

        Finished = 3,

        NoResponsiblePlugin = 4,

        PluginFailure = 5,

        ProcessingRejected = 6,

        Analyzed = 7,

        ClientNotRegistered = 8,

        ClientWithNoSite = 9,

        NoAutomaticScheduling = 10,

        /// <summary>
        /// ClientLeaseWithNoSite (30) and AbortedByUser (20) are listed out of numeric order; only
        /// the numbers are significant.
        /// </summary>
        ClientLeaseWithNoSite = 30,

        AbortedByUser = 20,

        Scheduled = 100,

        ReadyForProcessing = 150,

        Unknown = 255
    }

    /// <summary>
    /// Defines the state of a transmission connection.
    /// </summary>
    public enum TransmissionConnectionState
    {
        Ok = 0,

        Running = 1,

        TerminatedWithException = 2,

        UnsupportedProtocol = 3,

        UnknownProtocol = 4,

        Aborted = 5,

        ClientError = 6,

        /// <summary>
        /// Values 223 and 224 are kept apart from the connection outcomes 0 to 6.
        /// </summary>
        UnknownClientMessageKind = 223,

        UncoveredMessagedKind = 224
    }
}
