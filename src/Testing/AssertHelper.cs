/*
 * Reaches MSTest's Assert.Fail through reflection, so helpers can fail a test without referencing
 * the test framework. The static constructor binds that method once, and IsTestException
 * recognises types from the framework by assembly name.
 */
using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Fentevan.Testing
{
	public static class AssertHelper
	{
		const string MsTestName = "Microsoft.VisualStudio.QualityTools.UnitTestFramework";

		static readonly Action<string> FailDelegate;
		static AssertHelper()
		{
			// Only already loaded assemblies are searched. If MSTest is absent the constructor
			// throws, so the first use of any member fails with a TypeInitializationException.
			var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == MsTestName);
			if (assembly != null)
			{
				var assertClass = assembly.GetType("Microsoft.VisualStudio.TestTools.UnitTesting.Assert");
				var fail = assertClass.GetMethod("Fail", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
				var failMessage = Expression.Parameter(typeof(string), "message");
				var failExpression = Expression.Call(fail, failMessage);
				// Compiling the expression yields a direct delegate, so each Fail call skips
				// reflective invocation.
				FailDelegate = Expression.Lambda<Action<string>>(failExpression, failMessage).Compile();
			}
			else
				throw new NotSupportedException();
		}

		public static bool IsTestException(Exception ex)
		{
			Contract.Requires(ex != null);
			return IsTestException(ex.GetType());
		}

		public static bool IsTestException(Type type)
		{
			Contract.Requires(type != null);
			return type.Assembly.GetName().Name == MsTestName;
		}

		/// <summary>
		/// Generates a failure in the executing test.
		/// </summary>
		public static void Fail(string message)
		{
			FailDelegate(message);
		}
	}
}
