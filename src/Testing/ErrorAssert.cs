using System;

namespace Fentevan.Testing
{
	public static class ErrorAssert
	{
		/// <summary>
		/// Asserts that the exception given will be thrown by the code within the lambda. 
		/// This identifies if exceptions become wrapped
		/// within the specified exception. Only exceptions 
		/// of the exact type given are detected.
		/// Cannot be used with classes from the unit test library as these are handled prematurely.
		/// </summary>
		public static void Throws<TException>(Action action, string message = null) where TException : Exception
		{
			var type = typeof(TException);
			if (type == typeof(Exception) || AssertHelper.IsTestException(type))
			{
				AssertHelper.Fail("Cannot use ErrorAssert.Throws directly with class Exception, or with an exception defined in a unit test library. " + message);
			}
			try
			{
				action();
				AssertHelper.Fail("Expected exception of type: " + type.ToString() + ", but none was thrown. " + message);
			}
			catch (Exception e)
			{
				if (e.GetType() == type)
				{
					return;
				}
				throw;
			}
		}
	}
}
