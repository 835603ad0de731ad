/*
 * Applies pending database updates in version order. It makes sure the version table exists, reads
 * the highest logged version, then runs each newer update and logs its version after it runs.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Linq;

namespace Fentevan.Data.DbUpdates
{
	public abstract class DbUpdaterBase
	{
		protected SqlDbVersionAdapter DbVersionAdapter
		{
			get;
			private set;
		}

		protected abstract IEnumerable<DbUpdateBase> GetDbUpdates();

		public void Update(ConnectionStringSettings connectionString)
		{
			// The provider is chosen by the configured provider name, and the connection is
			// disposed once all updates finish.
			var providerFactory = DbProviderFactories.GetFactory(connectionString.ProviderName);
			using (var connection = providerFactory.CreateConnection())
			{
				connection.ConnectionString = connectionString.ConnectionString;
				Update(connection);
			}
		}

		public void Update(DbConnection connection)
		{
			DbVersionAdapter = new SqlDbVersionAdapter { Connection = connection };
			DbVersionAdapter.EnsureDbVersionTableExists();
			var currentVersion = DbVersionAdapter.GetDbVersion();
			var updates = GetDbUpdates()
				.Select(u => new { Update = u, Version = u.GetVersion() })
				.OrderBy(u => u.Version)
				.SkipWhile(u => u.Version <= currentVersion);

			foreach (var item in updates)
			{
				// Run opens and closes the connection itself, so it must be closed at this point.
				item.Update.Run(connection);
				DbVersionAdapter.LogDbUpdate(item.Version, null, item.Update.LogMessage);
			}
		}
	}
}
