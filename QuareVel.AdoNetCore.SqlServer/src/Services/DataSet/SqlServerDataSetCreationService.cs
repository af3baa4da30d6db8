using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using QuareVel.AdoNetCore.Services.DataSet;
using QuareVel.AdoNetCore.SqlServer.Services.Adapter;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.SqlServer.Services.DataSet
{
    /// <summary>
    /// Provides functionality to create dataset instances.
    /// </summary>
    internal class SqlServerDataSetCreationService : DataSetCreationServiceBase
    {
        /// <summary>
        /// Supplies the base class with the SQL Server adapter factory; it is set once in the
        /// constructor and never null afterwards.
        /// </summary>
        protected override ICreateDataAdapterService DataAdapterCreationService { get; }

        /// <summary>
        /// Initializes a new instance of the SqlServerDataSetCreationService class.
        /// </summary>
        /// <param name="logFactoryService">An ILogFactoryService instance.</param>
        /// <param name="dataAdapterCreationService">A SqlServerDataAdapterCreationService instance.</param>
        public SqlServerDataSetCreationService(ILogFactoryService logFactoryService, SqlServerDataAdapterCreationService dataAdapterCreationService)
            : base(logFactoryService)
        {
            // A null adapter service fails here rather than on the first dataset request.
            DataAdapterCreationService = dataAdapterCreationService ?? throw new ArgumentNullException(nameof(dataAdapterCreationService));
        }
    }
}
