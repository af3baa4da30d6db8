namespace QuareVel.Infrastructure.FieldConfigurations
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    ///     Represents a field configuration set.
    /// </summary>
    /// <typeparam name="T1">Set type 1</typeparam>
    /// <typeparam name="T2">Set group type 1</typeparam>
    public class FieldConfigurationSet<T1, T2> where T1 : struct, IConvertible
                                                     where T2 : struct, IConvertible
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the field configuration set signature.
        /// </summary>
        public Guid FieldConfigurationSetSignature { get; set; }

        /// <summary>
        ///     Gets or sets the field configurations.
        /// </summary>
        public IEnumerable<FieldConfiguration<T1, T2>> FieldConfigurations { get; set; }

        #endregion
    }
}
