using System.Data;
using PATH.Database.Contracts.Model.Schema.Column;

namespace QuareVel.AdoNetCore.Contracts.Services.Command;

public interface ICreateDbCommandParameterService
{
    /// <summary>
    /// The name gets the provider's parameter token when it lacks one; a null value is sent as
    /// DBNull.
    /// </summary>
    IDbDataParameter Create(string parameterName, object? value, bool nullable = false,
        DatabaseColumnType? parameterType = null, int? size = null,
        ParameterDirection? parameterDirection = ParameterDirection.Input);
}
