namespace QuareVel.Infrastructure.ParameterSet.Common
{
    /// <summary>
    /// <para>
    /// This class represents a collection of parameters with arbitrary values e. g. for  service calls. 
    /// </para>
    /// </summary>
    /// <example>
    /// Sample usage, whereby Config is an instance of the ConfigManager singleton class:
    /// <code>
    /// var parameters = new ObjectParameterSet { { "Mode", 2 }, { "SamplingRate", Config.AbrSamplingRate }, ...};
    /// </code>
    /// </example>
    public class ObjectParameterSet : ParameterSetBase<object>
    {
        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ObjectParameterSet"/> class</summary>
        public ObjectParameterSet()
        {
        }

        #endregion
    }
}
