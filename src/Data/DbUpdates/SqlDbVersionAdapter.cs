/*
 * Reads and writes the version log table with SQL Server T-SQL. Every method opens Connection,
 * runs one command and closes it in a finally, so Connection must be set and closed before each
 * call.
 */
using System;
using System.Data.Common;
using System.Linq;
using Fentevan.Base;

namespace Fentevan.Data.DbUpdates
{
	public class SqlDbVersionAdapter
	{
		public DbConnection Connection { get; set; }

		public void EnsureDbVersionTableExists()
		{
			Connection.Open();
			try
			{
				using (var cmd = Connection.CreateCommand())
				{
					// The object_id check means repeat calls do nothing once the table exists.
					cmd.CommandText = @"
						if (object_id('sys_DbVersion', 'U') is null) begin
							create table sys_DbVersion(
								Version int not null constraint PK_DbVersion primary key nonclustered,
								Module nvarchar(50) null,
								LogMessage nvarchar(200) not null,
								Time datetime not null,
							);
							create index CX_DbVersion on sys_dbversion(Module asc, Version desc);
						end";
					cmd.ExecuteNonQuery();
				}
			}
			finally { Connection.Close(); }
		}

		public void LogDbUpdate(int version, string module, string logMessage)
		{
			Connection.Open();
			try
			{
				using (var cmd = Connection.CreateCommand())
				{
					// Time comes from the server clock. Logging a version that is already present
					// violates the primary key, so the insert throws.
					cmd.CommandText = @"insert sys_dbversion(Version, Module, LogMessage, Time) values (@version, @module, @logMessage, getdate());";
					var p = cmd.CreateParameter();
					p.ParameterName = "version";
					p.Value = version;
					cmd.Parameters.Add(p);
					p = cmd.CreateParameter();
					p.ParameterName = "module";
					// A null module is sent as DBNull so that the nullable column stores NULL.
					p.Value = (object)module ?? DBNull.Value;
					cmd.Parameters.Add(p);
					p = cmd.CreateParameter();
					p.ParameterName = "logMessage";
					p.Value = logMessage;
					cmd.Parameters.Add(p);
					cmd.ExecuteNonQuery();
				}
			}
			finally { Connection.Close(); }
		}

		public int GetDbVersion()
		{
			Connection.Open();
			try
			{
				using (var cmd = Connection.CreateCommand())
				{
					cmd.CommandText = "select max(Version) from sys_dbversion";
					var o = cmd.ExecuteScalar();
					// Max over an empty table yields NULL, so a fresh database reports version 0
					// and every update numbered above 0 runs.
					if (o is DBNull)
						return 0;
					return (int)o;
				}
			}
			finally { Connection.Close(); }
		}
	}
}
