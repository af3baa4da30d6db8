/*
 * Wraps System.Transactions.TransactionScope behind ITransactionScope. The scope starts at
 * construction with async flow enabled so it follows awaits, and it commits only if Complete is
 * called before Dispose.
 */
using System.Transactions;

using QuareVel.Infrastructure.Transactions.Contracts;

namespace QuareVel.Infrastructure.Transactions
{
    internal class TransactionScopeWrapper : ITransactionScope
    {
        private readonly TransactionScope _transactionScope;

        public TransactionScopeWrapper()
        {
            _transactionScope = new TransactionScope(TransactionScopeAsyncFlowOption.Enabled);
        }

        public void Dispose()
        {
            _transactionScope?.Dispose();
        }

        public void Complete()
        {
            _transactionScope?.Complete();
        }
    }
}
