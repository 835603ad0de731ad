/*
 * Supplies DbUpdaterBase with updates by scanning one assembly for concrete DbUpdateBase
 * subclasses and creating one instance of each.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;

namespace Fentevan.Data.DbUpdates
{
	public class AssemblyDbUpdater : DbUpdaterBase
	{
		readonly Assembly SourceAssembly;

		public AssemblyDbUpdater(Assembly sourceAssembly)
		{
			Contract.Requires(sourceAssembly != null);
			SourceAssembly = sourceAssembly;
		}

		public AssemblyDbUpdater(Type sourceAssemblyType)
		{
			Contract.Requires(sourceAssemblyType != null);
			SourceAssembly = sourceAssemblyType.Assembly;
		}

		protected override IEnumerable<DbUpdateBase> GetDbUpdates()
		{
			// Each type needs a parameterless constructor. Order does not matter here, because the
			// base class sorts by version.
			return GetSourceTypes().Select(t => (DbUpdateBase)Activator.CreateInstance(t));
		}

		protected virtual IEnumerable<Type> GetSourceTypes()
		{
			// IsSubclassOf excludes DbUpdateBase itself, and the abstract check drops intermediate
			// base classes.
			return SourceAssembly.GetTypes().Where(t => t.IsSubclassOf(typeof(DbUpdateBase)) && !t.IsAbstract);
		}
	}
}
