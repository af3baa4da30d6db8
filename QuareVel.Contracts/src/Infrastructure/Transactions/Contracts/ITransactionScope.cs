using System;

namespace QuareVel.Infrastructure.Transactions.Contracts;

/// <summary>
/// Encapsulates a transaction scope
/// </summary>
public interface ITransactionScope : IDisposable
{
    /// <summary>
    /// Indicates that everything worked well inside the transaction scope and no rollback is needed. Needs to be called 
    /// just before the end of transaction scope block to ensure nothing is rolled back!
    /// 
    /// Also mind the disposal of the transaction scope is needed, such as by declaring it inside an 'using' statement!
    /// </summary>
    void Complete();
}
