/*
 * Builds SqlParameter objects from a name, a value and an optional type, size and direction, first
 * normalising the name to start with the "@" prefix that SQL Server expects.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.AdoNetCore.SqlServer.Services.Command;

internal class SqlServerDbCommandParameterCreationService
	: ICreateDbCommandParameterService
{
	private readonly string _parameterToken = "@";

	public IDbDataParameter Create(string parameterName, object? parameterValue,
		bool isParameterValueNullable,
		DatabaseColumnType? parameterType = null,
		int? parameterSize = null,
		ParameterDirection? parameterDirection = ParameterDirection.Input)
	{
		// A whitespace-only name is rejected too, reported as ArgumentNullException.
		if (string.IsNullOrWhiteSpace(parameterName))
		{
			throw new ArgumentNullException(
				nameof(parameterName));
		}

		parameterName = GetSanitizedParameterName(parameterName);

		// A null value becomes DBNull.Value, the ADO.NET marker for SQL NULL.
		SqlParameter sqlParameter = new()
		{
			ParameterName = parameterName,
			Value = parameterValue ?? DBNull.Value,
			IsNullable = isParameterValueNullable
		};

		if (parameterType.HasValue)
		{
			// The cast keeps the enum's numeric value, so each DatabaseColumnType member maps to
			// the DbType member with the same underlying number.
			sqlParameter.DbType = (DbType)parameterType.Value;
		}

		if (parameterSize.HasValue)
		{
			sqlParameter.Size = parameterSize.Value;
		}

		// Direction defaults to Input; an explicit null leaves SqlParameter's own default in
		// place.
		if (parameterDirection.HasValue)
		{
			sqlParameter.Direction = parameterDirection.Value;
		}

		return sqlParameter;
	}

	#region Private Methods

	private string GetSanitizedParameterName(string parameterName)
	{
		if (!parameterName.StartsWith(_parameterToken))
		{
			return _parameterToken + parameterName;
		}

		return parameterName;
	}

	#endregion
}
