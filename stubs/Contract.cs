// Stand-in for the Code Contracts binary rewriter, which can't be had here: without it every
// Contract.Requires<TException> of the framework stops the process. Compiled into the library,
// this declares just the members the code calls. Requires<TException> throws a TException when
// its condition is false, as rewritten code does; the other members keep the framework's own
// behaviour without the rewriter and compile away.
namespace System.Diagnostics.Contracts
{
	internal static class Contract
	{
		public static void Requires<TException>(bool condition, string userMessage = null) where TException : Exception
		{
			if (!condition)
				throw (TException)Activator.CreateInstance(typeof(TException), "Precondition failed: " + userMessage);
		}

		[Conditional("CONTRACTS_FULL")]
		public static void Requires(bool condition)
		{
		}

		[Conditional("CONTRACTS_FULL")]
		public static void Ensures(bool condition)
		{
		}

		[Conditional("CONTRACTS_FULL")]
		public static void Assert(bool condition)
		{
		}

		public static T Result<T>()
		{
			return default(T);
		}

		public static T ValueAtReturn<T>(out T value)
		{
			value = default(T);
			return value;
		}
	}
}
