namespace QuareVel.Infrastructure.FieldConfigurations
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    ///     Represents a field configuration.
    /// </summary>
    /// <typeparam name="T1">Field type 1</typeparam>
    /// <typeparam name="T2">Field group type 1</typeparam>
    public class FieldConfiguration<T1, T2> where T1 : struct, IConvertible
                                                  where T2 : struct, IConvertible
    {
        #region Public Properties

        /// <summary>
        ///     Gets or sets the field number.
        /// </summary>
        public T1 FieldNumber { get; set; }

        /// <summary>
        ///     Gets or sets the field number group.
        /// </summary>
        public T2 FieldNumberGroup { get; set; }

        /// <summary>
        ///     Gets or sets the field presence type.
        /// </summary>
        public FieldPresenceType FieldPresence { get; set; }

        /// <summary>
        ///     Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        ///     Gets or sets the order number.
        /// </summary>
        public int OrderNumber { get; set; }

        #endregion
    }
}
