/*
 * Contract for beginning, committing and rolling back a transaction and for enlisting ADO.NET
 * commands in it.
 */
using System;
using System.Data;

namespace VelroVik.Framework.NHibernate.Data
{
    public interface ITransactionManager: IDisposable
	{
		void EnlistDbCommand(IDbCommand cmd);
		void BeginTransaction();
        void BeginTransaction(IsolationLevel isolationLevel);
		void Commit();
		void Rollback();
		bool WasTransactionStarted{get;}
    }
}
