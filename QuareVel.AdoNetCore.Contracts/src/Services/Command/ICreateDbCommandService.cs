using System.Data;

namespace QuareVel.AdoNetCore.Contracts.Services.Command;

public interface ICreateDbCommandService
{
    /// <summary>
    /// A given transaction also supplies the connection; otherwise the connection is used as given.
    /// </summary>
    IDbCommand Create(string commandText, CommandType commandType = CommandType.Text, IDbConnection? connection = null,
        IDbTransaction? transaction = null, params IDbDataParameter[] parameters);
}
