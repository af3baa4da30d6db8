namespace QuareVel.DataExchangeManagement.Model
{
    /// <summary>
    /// Method of data to be acquired to or transfered from our system respectivly.
    /// </summary>
    public enum DataExchangeType
    {
        /// <summary>
        /// Data is being transfered from our system (MAGS) to external systems.
        /// </summary>
        Export = 0,

        /// <summary>
        /// Data is being acquired from external systems to our system (MAGS).
        /// </summary>
        Import = 1
    }
}
