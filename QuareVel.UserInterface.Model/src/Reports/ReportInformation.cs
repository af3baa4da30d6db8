namespace QuareVel.UserInterface.Model.Reports
{
    using System;

    /// <summary>
    /// The descriptive and technical information of the report to retrieve.
    /// </summary>
    public class ReportInformation
    {
        /// <summary>
        /// The function that provides the name of the report to retrieve.
        /// </summary>
        /// <remarks>Either the <see cref="ReportName"/> property or the function that provides the name of the report.</remarks>
        private readonly Func<string> _reportNameProvider;

        /// <summary>
        /// The identifier of the report, which is translated into Fast Reports structure.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// The type of the report, identifying the main entities considered by the described report.
        /// </summary>
        public Type Type { get; private set; }

        /// <summary>
        /// The name of the report to retrieve.
        /// </summary>
        public string ReportName => _reportNameProvider?.Invoke(); 

        /// <summary>
        /// Gets or sets the print format for any report that is printed via <see cref="PrintService"/>.
        /// </summary>
        public ReportPaperFormat PaperFormat { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportInformation"/> class.
        /// </summary>
        /// <param name="id">The identifier of the report.</param>
        /// <param name="reportNameProvider">The function providing the name of the report.</param>
        /// <param name="type">The type of the report.</param>
        /// <param name="paperFormat">The <see cref="ReportPaperFormat"/> specified for this report.</param>
        public ReportInformation(Guid id, Func<string> reportNameProvider, Type type, ReportPaperFormat paperFormat)
        {
            // Guid.Empty is rejected as an identifier because the report is looked up by Id, and
            // an empty Guid would not identify any single report.
            if (id == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(id));
            // Only the provider is stored, not its result, so ReportName is re-evaluated on every
            // read and can change between reads.
            if (reportNameProvider == null) throw new ArgumentNullException(nameof(reportNameProvider));
            // Type names the main entities of the report, so a report without it cannot be
            // described and is refused here.
            if (type == null) throw new ArgumentNullException(nameof(type));

            _reportNameProvider = reportNameProvider;
            Id = id;
            Type = type;
            // The paper format is not range-checked here, unlike in SubReportInformation, so any
            // integer cast to ReportPaperFormat is accepted.
            PaperFormat = paperFormat;
        }
    }
}
