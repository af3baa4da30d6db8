namespace QuareVel.UserInterface.Model.Reports
{
    using System;
    using System.Collections.Generic;

    using QuareVel.UserInterface.Model.ParameterSets;

    /// <summary>
    /// Represents a set of report parameters to be passed to a <see cref="FastReportSource"/> and the actual report.
    /// </summary>
    public class ReportParameterSet : ParameterSetBase<ReportParameter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterSet"/> class.
        /// </summary>
        public ReportParameterSet()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportParameterSet"/> class.
        /// </summary>
        /// <param name="reportParameters">The parameters set.</param>
        public ReportParameterSet(IEnumerable<ReportParameter> reportParameters)
        {
            // A null sequence throws NullReferenceException from this loop, not
            // ArgumentNullException.
            foreach (var reportParameter in reportParameters)
            {
                // Each parameter is keyed by its Name, so a later parameter with the same Name
                // replaces an earlier one instead of failing.
                Add(reportParameter);
            }
        }

        /// <summary>
        /// Adds the given report parameter to the parameter list.
        /// </summary>
        /// <param name="reportParameter">The report parameter to be added.</param>
        public void Add(ReportParameter reportParameter)
        {
            if (reportParameter == null) throw new ArgumentNullException(nameof(reportParameter));

            // A null or empty Name makes the base Add throw ArgumentNullException naming "name",
            // not "reportParameter".
            Add(reportParameter.Name, reportParameter);
        }

        /// <summary>
        /// Attempts to get a value of the given report parameter.
        /// </summary>
        /// <param name="name">The name of the report parameter to query.</param>
        /// <param name="value">Upon return, the parameter value, or <see langword="null"/>,
        /// if the parameter was not found.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is <see langword="null"/>.</exception>
        /// <returns>
        ///     <see langword="true"/> if the given parameter value does exist.
        ///     <see langword="false"/> otherwise.
        /// </returns>
        public bool TryGetValue(string name, out object value)
        {
            // An empty name is rejected the same way as null, with ArgumentNullException.
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            value = null;

            if (!Parameters.ContainsKey(name))
            {
                return false;
            }

            try
            {
                // A parameter stored as null yields a null value but still returns true, so true
                // means only that the name exists.
                value = Parameters[name]?.Value;
            }
            catch (InvalidCastException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Attempts to get a value of the given report parameter.
        /// </summary>
        /// <param name="name">The name of the report parameter to query.</param>
        /// <param name="value">Upon return, the parameter value, or <see langword="null"/>,
        /// if the parameter was not found or if the actual value set
        /// is of another value type than <typeparamref name="T"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is <see langword="null"/>.</exception>
        /// <returns>
        ///     <see langword="true"/> if the given parameter does exist.
        ///     <see langword="false"/> otherwise.
        /// </returns>
        public bool TryGetComplexValue<T>(string name, out T value)
            where T : class
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            value = default(T);

            if (!Parameters.ContainsKey(name))
            {
                return false;
            }

            try
            {
                // The "as" operator gives null on a type mismatch instead of throwing, so a
                // mismatched value still returns true with value null.
                value = Parameters[name]?.Value as T;
            }
            catch (InvalidCastException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Attempts to get a value of the given report parameter.
        /// </summary>
        /// <param name="name">The name of the report parameter to query.</param>
        /// <param name="value">Upon return, the parameter value, or the default value,
        /// if the parameter was not found or if the actual value set
        /// is of another value type than <typeparamref name="T"/>.</param>
        /// <exception cref="ArgumentNullException"><paramref name="name"/> is <see langword="null"/>.</exception>
        /// <returns>
        ///     <see langword="true"/> if the given parameter value does exist and could be casted to the
        ///     returning value.
        ///     <see langword="false"/> otherwise.
        /// </returns>
        public bool TryGetSimpleValue<T>(string name, out T value)
            where T : struct
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentNullException(nameof(name));

            value = default;

            if (!Parameters.ContainsKey(name))
            {
                return false;
            }

            // A boxed value is unboxed only to its exact type, so an int stored under a name read
            // as long fails the cast and returns false.
            var boxedValue = Parameters[name]?.Value;
            if (boxedValue != null)
            {
                try
                {
                    // A nullable T is excluded by the struct constraint, so the cast unboxes
                    // straight to T.
                    value = (T)boxedValue;
                }
                catch (InvalidCastException)
                {
                    return false;
                }

                return true;
            }

            // A null value returns false here, unlike TryGetValue and TryGetComplexValue, which
            // return true for a null value.
            return false;
        }
    }
}
