/*
 * Checks that ErrorAssert.Throws passes only for exactly the expected exception type and that
 * AssertHelper recognizes and raises MSTest failures.
 */
using System;
using Fentevan.Testing;
using Xunit;
using MsTest = Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Fentevan.Tests
{
	public class TestingTests
	{
		static TestingTests()
		{
			// MSTest has its framework loaded before a test runs; AssertHelper looks for it.
			typeof(MsTest.Assert).Assembly.GetName();
		}

		[Fact]
		public void ThrowsPassesOnlyForExactlyTheExpectedException()
		{
			ErrorAssert.Throws<InvalidOperationException>(() => { throw new InvalidOperationException(); });
			Assert.Throws<MsTest.AssertFailedException>(() => ErrorAssert.Throws<InvalidOperationException>(() => { }));
			// ObjectDisposedException derives from InvalidOperationException, yet it is not
			// accepted and escapes as it was thrown.
			Assert.Throws<ObjectDisposedException>(() => ErrorAssert.Throws<InvalidOperationException>(() => { throw new ObjectDisposedException("x"); }));
			// Asking for the base Exception fails even when an Exception is thrown.
			Assert.Throws<MsTest.AssertFailedException>(() => ErrorAssert.Throws<Exception>(() => { throw new Exception(); }));
			// MSTest's own failure type can't be the expected one: nothing thrown still fails.
			Assert.Throws<MsTest.AssertFailedException>(() => ErrorAssert.Throws<MsTest.AssertFailedException>(() => { }));
		}

		[Fact]
		public void AssertHelperTellsAndRaisesMsTestFailures()
		{
			Assert.True(AssertHelper.IsTestException(new MsTest.AssertFailedException()));
			Assert.False(AssertHelper.IsTestException(new InvalidOperationException()));
			// Fail raises MSTest's AssertFailedException carrying the given text.
			var failure = Assert.Throws<MsTest.AssertFailedException>(() => AssertHelper.Fail("no good"));
			Assert.Contains("no good", failure.Message);
		}
	}
}
