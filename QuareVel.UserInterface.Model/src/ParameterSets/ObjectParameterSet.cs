namespace QuareVel.UserInterface.Model.ParameterSets
{
    using System;

    using ParameterSet = ParameterSetBase<object>;

    /// <summary>
    /// A <see cref="ParameterSet"/> where all parameters are of <see cref="Object"/> type.
    /// </summary>
    public class ObjectParameterSet : ParameterSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectParameterSet"/> class.
        /// </summary>
        public ObjectParameterSet()
        {
        }
    }
}
