namespace QuareVel.UserInterface.Model.Printing
{
    /// <summary>
    /// Class that holds the setttings of a directory printer configuration
    /// </summary>
    public class PrintConfigurationSettings
    {
        /// <summary>
        /// The name of the root document directory
        /// </summary>
        public string SpoolDirectory { get; set; }
    }
}
