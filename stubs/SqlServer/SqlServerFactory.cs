// Stand-in for SQL Server's ADO.NET provider, which can't be had here: registered by configuration
// under the invariant name System.Data.SqlClient, it runs the T-SQL that the library and its
// updates send on SQLite (Mono.Data.Sqlite), in the database file that the connection string's
// Data Source names.
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Reflection;

namespace Fentevan.Stubs.SqlServer
{
	public sealed class SqlServerFactory : DbProviderFactory
	{
		public static readonly SqlServerFactory Instance = new SqlServerFactory();

		/// <summary>
		/// Lets the providers registered in system.data/DbProviderFactories take the place of the
		/// framework's own under the same invariant name: DbProviderFactories lists the framework's
		/// System.Data.SqlClient first and drops a configured one of that name.
		/// </summary>
		public static void ApplyConfiguration()
		{
			DbProviderFactories.GetFactoryClasses();
			var providers = (DataTable)typeof(DbProviderFactories).GetField("_providerTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			var configured = ((DataSet)ConfigurationManager.GetSection("system.data")).Tables["DbProviderFactories"];
			foreach (DataRow row in configured.Rows)
			{
				providers.Rows.Remove(providers.Rows.Find(row["InvariantName"]));
				providers.Rows.Add(row.ItemArray);
			}
		}

		public override DbConnection CreateConnection()
		{
			return new SqlServerConnection();
		}
	}
}
