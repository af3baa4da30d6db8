/*
 * Turns a generic ADO.NET command into a SqlDataAdapter, accepting only a SqlCommand and rejecting
 * null or other command types.
 */
using System;
using System.Data;
using QuareVel.AdoNetCore.Contracts.Services.Adapter;
using Microsoft.Data.SqlClient;

namespace QuareVel.AdoNetCore.SqlServer.Services.Adapter;

internal class SqlServerDataAdapterCreationService :
	ICreateDataAdapterService
{
	public IDataAdapter Create(IDbCommand dbCommand)
	{
		if (dbCommand == null)
		{
			throw new ArgumentNullException(nameof(dbCommand));
		}

		// A command from another provider fails here rather than inside the adapter.
		if (dbCommand is not SqlCommand sqlCommand)
		{
			throw new InvalidOperationException(
				"Parameter \"dbCommand\" is not of type \"SqlCommand\"");
		}

		return new SqlDataAdapter(sqlCommand);
	}
}
