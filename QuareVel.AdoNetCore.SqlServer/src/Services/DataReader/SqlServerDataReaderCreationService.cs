/*
 * Supplies the SQL Server command executor to the shared data reader logic in the base class. The
 * executor is resolved once, in the constructor, for the given data store id, so all readers from
 * this instance share it. A null resolver throws ArgumentNullException.
 */
using QuareVel.AdoNetCore.Contracts.Services.Command;
using QuareVel.AdoNetCore.Services.DataReader;
using QuareVel.AdoNetCore.SqlServer.Services.Command;
using QuareVel.IoC.Contracts.Services;
using QuareVel.Logger.Contracts.Services;
using System;

namespace QuareVel.AdoNetCore.SqlServer.Services.DataReader
{
    internal class SqlServerDataReaderCreationService : DataReaderCreationServiceBase
    {
        public override IExecuteDbCommandService DbCommandExecutionService { get; }

        public SqlServerDataReaderCreationService(Guid dataStoreId, ILogFactoryService logFactoryService, ITypeResolverService typeResolverService) : base(logFactoryService)
        {
            if(typeResolverService == null)
            {
                throw new ArgumentNullException(nameof(typeResolverService));
            }
            DbCommandExecutionService = typeResolverService.Resolve<SqlServerDbCommandExecutionService>(dataStoreId);
        }
    }
}
