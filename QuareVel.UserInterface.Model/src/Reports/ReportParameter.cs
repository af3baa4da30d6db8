namespace QuareVel.UserInterface.Model.Reports
{
    using System;

    /// <summary>
    /// A report parameter as is transferred to the <see cref="ReportWindow"/>.
    /// Except for the <see cref="Value"/> the remaining members of this class are auxiliary meta-data,
    /// aiding parameter validation.
    /// </summary>
    public class ReportParameter
    {
        /// <summary>
        ///     Function to detect whether or not a parameter must be verified first.
        /// </summary>
        public Func<object, bool> Condition { get; set; }

        /// <summary>
        /// The name of the report parameter.
        /// </summary>
        /// <remarks>
        /// The name action merely serves as construction handle
        /// for the <see cref="ReportParameterSet"/> type.
        /// Here, the value is 'lost' immediately, and, hence, this property's value itself has no relevance 
        /// to the operational context in which this type is used to match report parameters to report sources.
        /// </remarks>
        public string Name { get; set; }

        /// <summary>
        /// The natural language description of the report parameter.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value of the parameter.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets or sets the type of the value represented by <see cref="Value"/>.
        /// This value merely serves for the convenience of report-to-parameter-value matching.
        /// </summary>
        public Type Type { get; set; }
    }
}
