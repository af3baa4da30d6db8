/*
 * Builds a VistaDBParameter from a name, a value and an optional type, size and direction. The
 * name gets an "@" prefix when it lacks one, and a null value becomes DBNull.Value. Each optional
 * setting is applied only when it has a value; otherwise the provider default is left in place.
 */
using PATH.Database.Contracts.Model.Schema.Column;
using QuareVel.AdoNetCore.Contracts.Services.Command;
using System;
using System.Data;
using VistaDB.Provider;

namespace QuareVel.AdoNetCore.VistaDb.Services.Command;

/// <summary>
/// Service to create a parameter which can be added to a <see cref="VistaDBCommand"/>.
/// </summary>
internal class VistaDbCommandParameterCreationService : ICreateDbCommandParameterService
{
    /// <summary>
    /// VistaDb parameter token, which is prefixed to the parameter name.
    /// </summary>
    private const string ParameterToken = "@";

    /// <inheritdoc/>
    public IDbDataParameter Create(string parameterName, 
        object? parameterValue, 
        bool isParameterValueNullable,
        DatabaseColumnType? parameterType = null, 
        int? parameterSize = null, 
        ParameterDirection? parameterDirection = ParameterDirection.Input)
    {
        // Empty and whitespace-only names are rejected along with null, all with
        // ArgumentNullException.
        if (string.IsNullOrWhiteSpace(parameterName))
        {
            throw new ArgumentNullException(nameof(parameterName));
        }

        parameterName = GetSanatizeParameterName(parameterName);

        var dbCommandParameter = new VistaDBParameter
        {
            ParameterName = parameterName,
            Value = parameterValue ?? DBNull.Value,
            IsNullable = isParameterValueNullable
        };

        if (parameterType.HasValue)
        {
            // DatabaseColumnType values match DbType numerically.
            dbCommandParameter.DbType = (DbType)parameterType.Value;
        }

        if (parameterSize.HasValue)
        {
            dbCommandParameter.Size = parameterSize.Value;
        }

        // Direction defaults to Input, so it is left unset only when a caller passes null
        // explicitly.
        if (parameterDirection.HasValue)
        {
            dbCommandParameter.Direction = parameterDirection.Value;
        }

        return dbCommandParameter;
    }

    private string GetSanatizeParameterName(string parameterName)
    {
        // For example, "id" becomes "@id" while "@id" is kept as is, so callers may pass either
        // form without the prefix being doubled.
        if (!parameterName.StartsWith(ParameterToken))
        {
            return ParameterToken + parameterName;
        }

        return parameterName;
    }
}
