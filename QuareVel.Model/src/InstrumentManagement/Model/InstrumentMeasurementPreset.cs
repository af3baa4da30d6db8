namespace QuareVel.InstrumentManagement.Model
{
    using QuareVel.InstrumentManagement.Contracts.Model;

    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    ///     A model for measurement presets for instruments
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1309:Field names should not begin with underscore",
        Justification = "Nhibernate Code")]
    public class InstrumentMeasurementPreset : IProvideEntityWithId
    {
        /// <summary>
        ///     Gets or sets the unique identifier of the InstrumentMeasurementPreset.
        /// </summary>
        /// <value>The unique identifier.</value>
        public virtual Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets the Name of the InstrumentMeasurementPreset
        /// </summary>
        /// <value>The name of the InstrumentMeasurementPreset.</value>
        public virtual string Name { get; set; }

        /// <summary>
        ///     Gets or sets the Description of the InstrumentMeasurementPreset
        /// </summary>
        /// <value>The description.</value>
        public virtual string Description { get; set; }

        /// <summary>
        ///     Gets or sets the TypeId of the PreSet
        /// </summary>
        public virtual Guid PresetTypeId { get; set; }

        /// <summary>
        /// Gets or sets the configurations device type.
        /// </summary>
        /// <remarks>This is PlatformVersion!</remarks>
        public virtual int DeviceType { get; set; }

        /// <summary>
        ///     Gets or sets the category.
        /// </summary>
        /// <remarks>Used for classifying the kind of test</remarks>
        /// <value>
        ///     The category.
        /// </value>
        public virtual int? Category { get; set; }

        /// <summary>
        ///     Gets or sets the ConfigurationBlob of the PreSet
        /// </summary>
        /// <value>The InstrumentPresetBlob.</value>
        public virtual string ConfigurationBlob { get; set; }

        /// <summary>
        ///     Gets or sets the timestamp when the preset created.
        /// </summary>
        /// <value>The timestamp.</value>
        public virtual DateTime Created { get; set; }

        /// <summary>
        ///     Gets or sets the timestamp when the preset modified.
        /// </summary>
        /// <value>The timestamp.</value>
        public virtual DateTime Modified { get; set; }

        /// <summary>
        ///     Gets or sets a value indicating whether the preset is active or not
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsActive { get; set; }
    }
}
