/*
 * Checks data helpers: a one-page query result, password generation and checking, a per-thread
 * context store, the CSV reader and the bool conversions of SecurityResult.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using Fentevan.Data;
using Fentevan.Data.DataContexts;
using Fentevan.Data.Transport;
using Fentevan.Security;
using Xunit;

namespace Fentevan.Tests
{
	public class DataTests
	{
		[Fact]
		public void FilteredResultHoldsOnePage()
		{
			var request = new ViewFilter { PageSize = 2, PageIndex = 1, Orderings = new[] { new ViewFilter.Ordering { Field = "Id" } } };
			var all = Enumerable.Range(1, 5);
			// With PageIndex 1 and PageSize 2 over 1 to 5, Skip(2).Take(2) gives 3 and 4; Count is
			// the page's two items, not TotalCount's five.
			var page = new FilteredResult<int>
			{
				Items = all.Skip(request.PageIndex.Value * request.PageSize.Value).Take(request.PageSize.Value).ToArray(),
				TotalCount = all.Count(),
				PageIndex = request.PageIndex.Value,
				PageSize = request.PageSize.Value,
			};
			Assert.Equal(2, page.Count);
			Assert.Equal(new[] { 3, 4 }, page);
			// Enumerating through the non-generic interface must yield the same items.
			Assert.Equal(new[] { 3, 4 }, ((IEnumerable)page).Cast<int>());
		}

		[Fact]
		public void PasswordsAreGeneratedEncryptedAndValidated()
		{
			var password = Passwords.GeneratePassword(12);
			// Twelve characters, drawn only from the listed lowercase letters and the digits 2 to
			// 9.
			Assert.Matches("^[abcdefgijkmnopqrstwxyz2-9]{12}$", password);

			var stored = Passwords.EncryptPassword(password);
			// Two encryptions of one password differ, so stored values can't be compared with each
			// other; only ValidatePassword tells whether a password matches.
			Assert.NotEqual(stored, Passwords.EncryptPassword(password));
			Assert.True(Passwords.ValidatePassword(stored, password));
			Assert.False(Passwords.ValidatePassword(stored, password + "x"));

			var accented = Passwords.EncryptPassword("p\u00e4ss");
			Assert.True(Passwords.ValidatePassword(accented, "p\u00e4ss"));
			// Passwords that differ only in a non-ASCII letter must not validate as the same.
			Assert.False(Passwords.ValidatePassword(accented, "p\u00f6ss"));

			// Stored by the single SHA-1 pass with the salt 1-7, before passwords were stretched.
			Assert.True(Passwords.ValidatePassword("fGGiXxXdqbO0tva+Stuql9i3iCeGLqJTZXTI", "apple"));
			Assert.False(Passwords.ValidatePassword("fGGiXxXdqbO0tva+Stuql9i3iCeGLqJTZXTI", "apples"));
		}

		[Fact]
		public void ThreadContextStoreKeepsOneContextPerThread()
		{
			IContextStore<string> store = new ThreadContextStore<string>();
			store.Context = "main";
			string other = "unset";
			var thread = new Thread(() => other = store.Context);
			thread.Start();
			thread.Join();
			// A value set on one thread is not seen on another, which gets null, and setting
			// nothing there leaves the first thread's value intact.
			Assert.Null(other);
			Assert.Equal("main", store.Context);
		}

		[Fact]
		public void CsvReaderReadsQuotedFieldsAndStopsAtBlankLine()
		{
			// Unquoted fields are trimmed ("b"), quoted ones keep spaces and commas (" c, d"),
			// doubled quotes become one, a quoted newline stays in its field, and the blank line
			// ends reading, so "ignored" never comes out.
			var text = "a, b ,\" c, d\"\r\n\"say \"\"hi\"\"\",\"line1\nline2\",3\n\nignored";
			var rows = new CsvReader(new StringReader(text)).ReadData().ToArray();
			Assert.Equal(2, rows.Length);
			Assert.Equal(new[] { "a", "b", " c, d" }, rows[0]);
			Assert.Equal(new[] { "say \"hi\"", "line1\nline2", "3" }, rows[1]);
			// Empty input gives null rather than an empty row.
			Assert.Null(new CsvReader(new StringReader("")).ReadLine());
		}

		[Fact]
		public void CsvReaderRejectsBadInput()
		{
			Assert.Throws<InvalidDataException>(() => new CsvReader(new StringReader("\"open")).ReadLine());
			// Text between a closing quote and the next comma is as invalid as an unclosed quote.
			Assert.Throws<InvalidDataException>(() => new CsvReader(new StringReader("\"a\"b,c")).ReadLine());
		}

		[Fact]
		public void SecurityResultConvertsToAndFromBool()
		{
			SecurityResult allowed = true;
			SecurityResult denied = false;
			Assert.True(allowed);
			Assert.False(denied);
		}
	}
}
