/*
 * Checks the Fentevan.Base sequence helpers: projecting, printing and hashing, comparing as sets
 * or in order, searching by value, comparer or predicate, typed queries over untyped sequences,
 * and building sequences and ranges.
 */
using System;
using System.Collections;
using System.Linq;
using Fentevan.Base;
using Xunit;

namespace Fentevan.Tests
{
	public class SequencesTests
	{
		[Fact]
		public void ProjectAndHashSequences()
		{
			var numbers = new[] { 1, 2 };
			Assert.Equal(new[] { "1", "2" }, numbers.ToStrings());
			Assert.Equal(new[] { "1", "2" }, numbers.ToStringArray());
			Assert.Equal("{1, 2}", numbers.ToSequenceString());
			Assert.Equal("{}", new int[0].ToSequenceString());
			// The hash depends on order; the numbers fit a fold that multiplies by 397 before each
			// next element: 1*397 with 2 gives 399, 2*397 with 1 gives 795.
			Assert.Equal(399, numbers.GetSequenceHashCode());
			Assert.Equal(795, new[] { 2, 1 }.GetSequenceHashCode());
			// The set hash ignores order, so both orders hash alike.
			Assert.Equal(new[] { 2, 1 }.GetSetHashCode(), numbers.GetSetHashCode());

			var arrays = new[] { new[] { 1 } };
			// Each element is cloned, so the inner array is a new object with equal content.
			var clones = arrays.SequenceClone().ToArray();
			Assert.NotSame(arrays[0], clones[0]);
			Assert.Equal(arrays[0], clones[0]);

			var sum = 0;
			numbers.ForEach(n => sum += n);
			Assert.Equal(3, sum);

			var list = numbers.ToList();
			var readOnly = list.ToReadOnly();
			list.Add(3);
			// ToReadOnly is a snapshot: adding 3 to the list afterwards doesn't show in it.
			Assert.Equal(numbers, readOnly);
		}

		[Fact]
		public void CompareSequences()
		{
			// Duplicates and order are ignored; null is set-equal only to null, not to an empty
			// sequence.
			Assert.True(new[] { 1, 1, 2 }.SetEqual(new[] { 2, 1 }));
			Assert.False(new[] { 1 }.SetEqual(new[] { 1, 2 }));
			Assert.True(((int[])null).SetEqual(null));
			Assert.False(new int[0].SetEqual(null));
			Assert.False(((int[])null).SetEqual(new int[0]));

			IEnumerable untyped = new ArrayList { 1, "a" };
			Assert.True(untyped.SetEqual((IEnumerable)new object[] { "a", 1 }));
			Assert.True(untyped.SequenceEqual(new object[] { 1, "a" }));
			// SequenceEqual on untyped sequences needs the same order and length.
			Assert.False(untyped.SequenceEqual(new object[] { "a", 1 }));
			Assert.False(untyped.SequenceEqual(new object[] { 1 }));
		}

		[Fact]
		public void SearchSequences()
		{
			var words = new[] { "a", "B", "b", "a" };
			Assert.Equal(0, words.IndexOf("a"));
			// A missing value gives null rather than -1.
			Assert.Null(words.IndexOf("c"));
			// With a case-insensitive comparer "b" first matches "B" at index 1.
			Assert.Equal(1, words.IndexOf("b", StringComparer.OrdinalIgnoreCase));
			Assert.Equal(2, words.IndexOf(w => w == "b"));
			Assert.Equal(new[] { 0, 3 }, words.IndexesOfAll("a"));
			Assert.Equal(new[] { 1, 2 }, words.IndexesOfAll("b", StringComparer.OrdinalIgnoreCase));
			Assert.Equal(new[] { 1, 2 }, words.IndexesOfAll(w => w != "a"));
			Assert.Empty(words.IndexesOfAll("c"));
		}

		[Fact]
		public void TypedQueriesOverUntypedSequences()
		{
			IEnumerable items = new ArrayList { 1, "a", 2 };
			Assert.Equal("a", items.Single<string>());
			Assert.Null(items.SingleOrDefault<Version>());
			// Two ints are present, so SingleOrDefault throws instead of returning default.
			Assert.Throws<InvalidOperationException>(() => items.SingleOrDefault<int>());
			Assert.Throws<InvalidOperationException>(() => items.Single<Guid>());
			Assert.Equal(1, items.First<int>());
			// No Guid is present, so FirstOrDefault gives Guid.Empty.
			Assert.Equal(Guid.Empty, items.FirstOrDefault<Guid>());
			Assert.True(items.Any<string>());
			Assert.False(items.Any<Guid>());
		}

		[Fact]
		public void BuildSequences()
		{
			Assert.Equal(new[] { 5 }, Sequences.Singleton(5));
			Assert.Empty(Sequences.Empty<int>());
			Assert.Empty(((int[])null).OrEmpty());
			var numbers = new[] { 2 };
			Assert.Same(numbers, numbers.OrEmpty());
			Assert.Equal(new[] { 1, 2 }, Sequences.Prepend(numbers, 1));
			// Prepended items keep their given order ahead of the sequence.
			Assert.Equal(new[] { 0, 1, 2 }, Sequences.Prepend(numbers, 0, 1));
			Assert.Equal(new[] { 2, 3, 4 }, Sequences.Append(numbers, 3, 4));
			Assert.Equal(new[] { 2, 3 }, Sequences.Append(numbers, 3));
			Assert.Equal(new[] { 0, 1, 2 }, 3.Range());
			Assert.Empty(0.Range());
			Assert.Equal(new[] { 0, 2, 4 }, 3.Range(i => i * 2));
			// RangeTo includes both ends and counts down when the end is lower: 3 to 1 gives 3, 2,
			// 1.
			Assert.Equal(new[] { 3, 2, 1 }, 3.RangeTo(1));
			Assert.Equal(new[] { 5 }, 5.RangeTo(5));
			Assert.Equal(new[] { 1, 2, 3 }, 1.RangeTo(3));
		}
	}
}
