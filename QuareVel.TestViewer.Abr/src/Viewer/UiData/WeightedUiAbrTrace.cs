namespace QuareVel.TestViewer.Abr.Viewer.UiData
{
    /// <summary>
    /// This derived class adds the weighted samples and the running weight sum. Its constructor is
    /// empty, so the base constructor's defaults apply, with a scaling and weight factor of 1.
    /// </summary>
    public class WeightedUiAbrTrace : UiAbrTrace
    {
        /// <summary>
        /// The weighted data array.
        /// </summary>
        public float[] WeightedData { get; set; }

        /// <summary>
        /// The complete weighting sum of this value and all the previous weighting results.
        /// </summary>
        public float? AverageWeightSum { get; set; }

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="WeightedUiAbrTrace"/> Klasse.
        /// </summary>
        public WeightedUiAbrTrace()
        {
        }
    }
}
