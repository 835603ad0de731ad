using System;
using System.Data.Common;
using System.Diagnostics.Contracts;
using System.Text.RegularExpressions;
using Fentevan.Base;

namespace Fentevan.Data.DbUpdates
{
	public abstract class DbUpdateBase
	{
		static readonly Regex GetVersionRegex = new Regex(@"[^\d](?<ver>\d+)$", RegexOptions.Compiled);

		/// <summary>
		/// Gets the version number. The version number must be unique, and is used to determine the order 
		/// that updates are evaluated. Will never return null.
		/// The default implementation looks at the file name (name of the derived class) and 
		/// if it ends with a number it uses that as the version. 
		/// This implementation should be overridden if the class name is a date or something else with multiple numbers.
		/// </summary>
		public virtual int GetVersion()
		{
			var name = GetType().Name;
			var m = GetVersionRegex.Match(name);
			if (m.Success)
			{
				return m.Groups["ver"].Value.To<int>();
			}
			throw new NotImplementedException("GetVersion is not implemented in class " + name + ". It is only implemented automatically if the class name ends with an integer.");
		}

		public abstract string LogMessage { get; }

		protected abstract void Run();

		protected DbConnection Connection { get; private set; }
		protected DbTransaction Transaction { get; set; }

		public void Run(DbConnection connection)
		{
			Connection = connection;
			Connection.Open();
			try
			{
				Transaction = Connection.BeginTransaction();
				try
				{
					Run();
					Transaction.Commit();
				}
				catch
				{
					Transaction.Rollback();
					throw;
				}
				finally
				{
					Transaction.Dispose();
				}
			}
			finally
			{
				Connection.Close();
			}
		}

		protected void Execute(string sqlText)
		{
			using (var cmd = Connection.CreateCommand())
			{
				cmd.Transaction = Transaction;
				cmd.CommandText = sqlText;
				cmd.ExecuteNonQuery();
			}
		}
	}
}
