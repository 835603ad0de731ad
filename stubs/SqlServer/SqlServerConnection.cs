// Stand-in for SQL Server's connection and transaction: they open the SQLite database that the
// connection string's Data Source names and hand their commands to SqlServerCommand.
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Fentevan.Stubs.SqlServer
{
	public class SqlServerConnection : DbConnection
	{
		internal readonly SqliteConnection Inner = new SqliteConnection();

		public override string ConnectionString { get { return Inner.ConnectionString; } set { Inner.ConnectionString = value; } }

		public override string Database { get { return Inner.Database; } }

		public override string DataSource { get { return Inner.DataSource; } }

		public override string ServerVersion { get { return Inner.ServerVersion; } }

		public override ConnectionState State { get { return Inner.State; } }

		public override void ChangeDatabase(string databaseName)
		{
			Inner.ChangeDatabase(databaseName);
		}

		public override void Open()
		{
			Inner.Open();
		}

		public override void Close()
		{
			Inner.Close();
		}

		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
		{
			// The isolationLevel argument is ignored and SQLite's default transaction is begun,
			// unlike SqlConnection, which starts the transaction at the level asked for.
			return new SqlServerTransaction(this, Inner.BeginTransaction());
		}

		protected override DbCommand CreateDbCommand()
		{
			return new SqlServerCommand { Connection = this };
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}

	public class SqlServerTransaction : DbTransaction
	{
		readonly SqlServerConnection Owner;
		internal readonly SqliteTransaction Inner;

		internal SqlServerTransaction(SqlServerConnection owner, SqliteTransaction inner)
		{
			Owner = owner;
			Inner = inner;
		}

		protected override DbConnection DbConnection { get { return Owner; } }

		public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

		public override void Commit()
		{
			Inner.Commit();
		}

		public override void Rollback()
		{
			Inner.Rollback();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
