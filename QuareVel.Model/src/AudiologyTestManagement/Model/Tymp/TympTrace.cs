namespace QuareVel.AudiologyTestManagement.Model.Tymp
{
    /// <summary>
    ///     This class is intended to serve as a helper class when the extension
    ///     method <see cref="TympTestInformation.GetTympTraces()" /> is being called.
    ///     It will hold the three trace lists.
    /// </summary>
    public class TympTrace
    {
        #region Properties

        /// <summary>
        ///     Gets or sets the y.
        /// </summary>
        /// <value>The y.</value>
        public double[] TraceY { get; set; }

        /// <summary>
        ///     Gets or sets the b.
        /// </summary>
        /// <value>The b.</value>
        public double[] TraceB { get; set; }

        /// <summary>
        ///     Gets or sets the g.
        /// </summary>
        /// <value>The g.</value>
        public double[] TraceG { get; set; }
        #endregion
    }
}
