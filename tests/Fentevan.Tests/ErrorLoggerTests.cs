/*
 * Checks ErrorLogger: logging through the shared Instance, logging to a given logger, and the
 * NotSupportedException when no Instance is set.
 */
using System;
using System.Collections.Generic;
using Fentevan.Errors;
using Xunit;

namespace Fentevan.Tests
{
	public class ErrorLoggerTests
	{
		[Fact]
		public void LogErrorRendersThroughTheSingleInstanceAndLeavesOutSensitiveKeys()
		{
			string logged = null;
			ErrorLogger.Instance = new DelegateErrorLogger(s => logged = s);
			try
			{
				var data = new Dictionary<string, string> { { "user", "ann" }, { "Password", "p1" }, { "CreditCardNo", "c1" }, { "ALL_HTTP", "h1" }, { "all_lower", "kept" } };
				// LogError returns the reference number that also appears in the logged text.
				var reference = ErrorLogger.LogError(new InvalidOperationException("boom"), "while saving", data);

				Assert.Matches("^[0-9]{6}$", reference);
				Assert.Contains("(ref #" + reference + ")", logged);
				Assert.Contains("Message: while saving", logged);
				Assert.Contains("InvalidOperationException: boom", logged);
				Assert.Contains("\tuser: ann", logged);
				Assert.Contains("\tall_lower: kept", logged);
				Assert.DoesNotContain("p1", logged);
				Assert.DoesNotContain("c1", logged);
				// Password, CreditCardNo and ALL_HTTP values are left out, while all_lower, which
				// only resembles ALL_HTTP, is still logged.
				Assert.DoesNotContain("h1", logged);
			}
			finally
			{
				// Clears Instance so the shared logger doesn't leak into the test that expects
				// none to be set.
				ErrorLogger.Instance = null;
			}
		}

		[Fact]
		public void LogErrorWithAnExplicitLogger()
		{
			var logged = new List<string>();
			// With null message and null data, the text holds no Message or Request Data sections,
			// only the error and its reference.
			var reference = ErrorLogger.LogError(new DelegateErrorLogger(logged.Add), new Exception("x"), null, null);
			Assert.Single(logged);
			Assert.Contains(reference, logged[0]);
			Assert.DoesNotContain("Message:", logged[0]);
			Assert.DoesNotContain("Request Data:", logged[0]);
		}

		[Fact]
		public void LogErrorWithoutAnInstanceIsNotSupported()
		{
			Assert.Throws<NotSupportedException>(() => ErrorLogger.LogError(new Exception()));
		}
	}
}
