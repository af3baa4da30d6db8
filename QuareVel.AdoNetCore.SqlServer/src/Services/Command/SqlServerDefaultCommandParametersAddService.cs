/*
 * Appends a return-value parameter to stored-procedure commands so that the procedure's RETURN
 * result can be read after execution; other command types are left untouched.
 */
using System;
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.AdoNetCore.SqlServer.Services.Command;

internal class SqlServerDefaultCommandParametersAddService
	: IAddDefaultCommandParametersService
{
	private readonly ICreateDbCommandParameterService
		_dbCommandParameterCreationService;

	public SqlServerDefaultCommandParametersAddService(
		ICreateDbCommandParameterService dbCommandParameterCreationService)
	{
		_dbCommandParameterCreationService = dbCommandParameterCreationService ??
		                                     throw new
			                                     ArgumentNullException(
				                                     nameof(
					                                     dbCommandParameterCreationService));
	}

	public void AddDefaultParameters(IDbCommand dbCommand)
	{
		// A null dbCommand throws NullReferenceException here, and a null Parameters collection
		// skips the addition.
		if (dbCommand.Parameters != null)
		{
			if (dbCommand.CommandType == CommandType.StoredProcedure)
			{
				// Nothing checks for an existing RETURN_VALUE parameter, so each call appends
				// another one; the name gets its "@" only when the injected service adds the
				// prefix.
				dbCommand.Parameters.Add(_dbCommandParameterCreationService.Create(
					"RETURN_VALUE", 0,
					false, DatabaseColumnType.Int32, null,
					ParameterDirection.ReturnValue));
			}
		}
	}
}
