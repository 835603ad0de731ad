// Stand-in for SQL Server's command: it turns the T-SQL that the library and its updates send into
// SQLite's dialect and runs it on the connection's SQLite database.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Fentevan.Stubs.SqlServer
{
	public class SqlServerCommand : DbCommand
	{
		const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		static readonly Regex IfTableMissing = new Regex(@"^\s*if\s*\(\s*object_id\s*\(\s*'(?<table>[^']+)'\s*,\s*'U'\s*\)\s*is\s+null\s*\)\s*begin\b(?<body>.*)\bend\s*;?\s*$", Options);
		static readonly Regex InsertWithoutInto = new Regex(@"\binsert\s+(?!into\b)", Options);
		static readonly Regex GetDate = new Regex(@"\bgetdate\s*\(\s*\)", Options);
		static readonly Regex NonClustered = new Regex(@"\bnonclustered\b", Options);
		static readonly Regex TrailingComma = new Regex(@",(\s*\))", Options);

		readonly SqliteCommand Inner = new SqliteCommand();
		SqlServerConnection _Connection;
		SqlServerTransaction _Transaction;

		public override string CommandText { get; set; }

		public override int CommandTimeout { get { return Inner.CommandTimeout; } set { Inner.CommandTimeout = value; } }

		public override CommandType CommandType { get { return Inner.CommandType; } set { Inner.CommandType = value; } }

		public override bool DesignTimeVisible { get; set; }

		public override UpdateRowSource UpdatedRowSource { get; set; }

		protected override DbConnection DbConnection
		{
			get { return _Connection; }
			set
			{
				_Connection = (SqlServerConnection)value;
				Inner.Connection = _Connection == null ? null : _Connection.Inner;
			}
		}

		protected override DbTransaction DbTransaction
		{
			get { return _Transaction; }
			set
			{
				_Transaction = (SqlServerTransaction)value;
				Inner.Transaction = _Transaction == null ? null : _Transaction.Inner;
			}
		}

		protected override DbParameterCollection DbParameterCollection { get { return Inner.Parameters; } }

		protected override DbParameter CreateDbParameter()
		{
			return Inner.CreateParameter();
		}

		public override void Cancel()
		{
			Inner.Cancel();
		}

		public override void Prepare()
		{
		}

		public override int ExecuteNonQuery()
		{
			return Translate() ? Inner.ExecuteNonQuery() : -1;
		}

		public override object ExecuteScalar()
		{
			if (!Translate())
				return null;
			// SQLite hands back every integer as a long; SQL Server's int columns come back as int.
			var result = Inner.ExecuteScalar();
			if (result is long && (long)result >= int.MinValue && (long)result <= int.MaxValue)
				return (int)(long)result;
			return result;
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			throw new NotSupportedException("The SQL Server stand-in runs no readers.");
		}

		/// <summary>
		/// Puts the SQLite form of CommandText into the inner command; false when there is nothing
		/// to run, as with an "if (object_id(...) is null)" block for a table that exists.
		/// </summary>
		bool Translate()
		{
			var text = CommandText;
			var ifTableMissing = IfTableMissing.Match(text);
			if (ifTableMissing.Success)
			{
				if (TableExists(ifTableMissing.Groups["table"].Value))
					return false;
				text = ifTableMissing.Groups["body"].Value;
			}
			text = InsertWithoutInto.Replace(text, "insert into ");
			text = GetDate.Replace(text, "datetime('now', 'localtime')");
			text = NonClustered.Replace(text, "");
			text = TrailingComma.Replace(text, "$1");
			Inner.CommandText = text;
			// T-SQL parameters may be named without their @.
			foreach (SqliteParameter parameter in Inner.Parameters)
			{
				if (!parameter.ParameterName.StartsWith("@", StringComparison.Ordinal))
					parameter.ParameterName = "@" + parameter.ParameterName;
			}
			return true;
		}

		bool TableExists(string table)
		{
			using (var command = new SqliteCommand("select count(*) from sqlite_master where type = 'table' and name = @table collate nocase", Inner.Connection, Inner.Transaction))
			{
				command.Parameters.Add(new SqliteParameter("@table", table));
				return (long)command.ExecuteScalar() > 0;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
