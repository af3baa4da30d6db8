namespace PATH.DataExchange.PRISARIA.England.Model
{
    /// <summary>
    /// Holds request and response XML as byte arrays; either one may be unset.
    /// </summary>
    public class AdditionalDataDiagnosisPackage
    {
        /// <summary>
        /// Gets or sets the S4HXmlRequest
        /// </summary>
        public byte[] S4HXmlRequest { get; set; }

        /// <summary>
        /// Gets or sets the S4HXmlResponse
        /// </summary>
        public byte[] S4HXmlResponse { get; set; }
    }
}
