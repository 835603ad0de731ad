/*
 * Checks the database updater against the "Updates" connection string, whose provider is swapped
 * in by ApplyConfiguration in the static constructor before any connection is made. Each test
 * starts from a deleted database file, and the Updater subclass limits a run to the listed update
 * classes, whose trailing digits give their versions. Results are read back with Scalar on a fresh
 * connection, so only what the updater committed is seen.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Linq;
using Fentevan.Data.DbUpdates;
using Fentevan.Stubs.SqlServer;
using Xunit;

namespace Fentevan.Tests
{
	// An abstract base between DbUpdateBase and an update, which the updater passes over.
	public abstract class FruitUpdate : DbUpdateBase
	{
	}

	// Update2 stands before Update1 so that the run must order them by version.
	public class Update2 : FruitUpdate
	{
		public override string LogMessage { get { return "Adds a pear"; } }

		protected override void Run()
		{
			// Written in T-SQL form, insert without into, as the updates are meant for SQL Server.
			Execute("insert Fruit(Id, Name) values (2, 'Pear')");
		}
	}

	public class Update1 : DbUpdateBase
	{
		public override string LogMessage { get { return "Creates Fruit"; } }

		protected override void Run()
		{
			// One Execute carries two statements, and the table definition uses T-SQL's
			// nonclustered and a trailing comma before the closing bracket.
			Execute("create table Fruit(Id int not null primary key nonclustered, Name nvarchar(50) not null,); insert Fruit(Id, Name) values (1, 'Apple')");
		}
	}

	public class FailingUpdate3 : DbUpdateBase
	{
		public override string LogMessage { get { return "Fails"; } }

		protected override void Run()
		{
			// The row is inserted before the throw, so the test can check that the failure takes
			// it back out.
			Execute("insert Fruit(Id, Name) values (3, 'Plum')");
			throw new InvalidOperationException("update 3 fails");
		}
	}

	public class Update4 : DbUpdateBase
	{
		public override string LogMessage { get { return "Adds a lemon"; } }

		protected override void Run()
		{
			Execute("insert Fruit(Id, Name) values (4, 'Lemon')");
		}
	}

	/// <summary>
	/// The name ends in no digits, so GetVersion throws even though Run is inherited from Update4.
	/// </summary>
	public class UnnumberedUpdate : Update4
	{
	}

	public class DbUpdaterTests
	{
		/// <summary>Runs only the given updates of this assembly.</summary>
		class Updater : AssemblyDbUpdater
		{
			readonly Type[] Updates;

			public Updater(params Type[] updates) : base(typeof(Updater).Assembly)
			{
				Updates = updates;
			}

			/// <summary>
			/// Keeps the base's usual choice of types from the assembly but only those passed to
			/// the constructor; the abstract FruitUpdate may be listed without being run.
			/// </summary>
			protected override IEnumerable<Type> GetSourceTypes()
			{
				return base.GetSourceTypes().Where(Updates.Contains);
			}
		}

		static readonly ConnectionStringSettings Settings = ConfigurationManager.ConnectionStrings["Updates"];

		static object Scalar(string sql)
		{
			using (var connection = DbProviderFactories.GetFactory(Settings.ProviderName).CreateConnection())
			{
				connection.ConnectionString = Settings.ConnectionString;
				connection.Open();
				using (var command = connection.CreateCommand())
				{
					command.CommandText = sql;
					return command.ExecuteScalar();
				}
			}
		}

		static DbUpdaterTests()
		{
			SqlServerFactory.ApplyConfiguration();
		}

		/// <summary>
		/// xUnit builds a new instance for each test, so every test starts without the database
		/// file; File.Delete does nothing when the file is absent.
		/// </summary>
		public DbUpdaterTests()
		{
			File.Delete(new DbConnectionStringBuilder { ConnectionString = Settings.ConnectionString }["Data Source"].ToString());
		}

		[Fact]
		public void UpdateRunsNewUpdatesInVersionOrderAndRecordsThem()
		{
			// Update1 and Update2 run as versions 1 and 2 whatever their order in the assembly.
			var updater = new Updater(typeof(FruitUpdate), typeof(Update1), typeof(Update2));
			updater.Update(Settings);

			Assert.Equal(2, Scalar("select count(*) from Fruit"));
			Assert.Equal(2, Scalar("select max(Version) from sys_DbVersion"));
			Assert.Equal("Creates Fruit", Scalar("select LogMessage from sys_DbVersion where Version = 1"));
			Assert.Equal("Adds a pear", Scalar("select LogMessage from sys_DbVersion where Version = 2"));

			// A second run finds both versions recorded in sys_DbVersion and adds neither rows nor
			// records.
			updater.Update(Settings);
			Assert.Equal(2, Scalar("select count(*) from Fruit"));
			Assert.Equal(2, Scalar("select count(*) from sys_DbVersion"));
		}

		[Fact]
		public void FailingUpdateRollsBackAndStopsTheRun()
		{
			using (var connection = DbProviderFactories.GetFactory(Settings.ProviderName).CreateConnection())
			{
				connection.ConnectionString = Settings.ConnectionString;
				// Update4 is listed but must never run, because the run stops at the failing
				// version 3.
				var updater = new Updater(typeof(Update1), typeof(FailingUpdate3), typeof(Update4));
				Assert.Throws<InvalidOperationException>(() => updater.Update(connection));
			}

			// Only Apple is left: Plum's insert was rolled back with its update, and no Lemon row
			// exists.
			Assert.Equal("Apple", Scalar("select group_concat(Name) from Fruit"));
			Assert.Equal(1, Scalar("select max(Version) from sys_DbVersion"));
		}

		[Fact]
		public void GetVersionNeedsANameEndingInDigits()
		{
			Assert.Equal(4, new Update4().GetVersion());
			Assert.Throws<NotImplementedException>(() => new UnnumberedUpdate().GetVersion());
		}
	}
}
