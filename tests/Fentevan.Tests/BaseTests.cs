/*
 * Checks the Fentevan.Base extension helpers through their observable results: walking links and
 * trees, filling collections, turning text into typed values, small object and string helpers, and
 * the exception types that broken preconditions raise. The private Node class gives the navigation
 * and Get tests a tree whose nodes link both to their children and back to their parent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Fentevan.Base;
using Xunit;

namespace Fentevan.Tests
{
	public class BaseTests
	{
		class Node
		{
			public string Name;
			public Node Parent;
			public List<Node> Children = new List<Node>();

			/// <summary>
			/// Add sets the child's Parent as well as listing it, so the same tree can be walked
			/// upward and downward.
			/// </summary>
			public Node Add(string name)
			{
				var child = new Node { Name = name, Parent = this };
				Children.Add(child);
				return child;
			}
		}

		[Fact]
		public void NavigateWalksParentsAndTreeDepthFirst()
		{
			var root = new Node { Name = "root" };
			var a = root.Add("a");
			var a1 = a.Add("a1");
			root.Add("b");

			// Following Parent from a1 yields a and then root, and stops there because root's
			// Parent is null; the start node is left out unless the second argument is true.
			Assert.Equal(new[] { "a", "root" }, a1.Navigate(n => n.Parent).Select(n => n.Name));
			Assert.Equal(new[] { "a1", "a", "root" }, a1.Navigate(n => n.Parent, true).Select(n => n.Name));
			// Children are walked depth first, so a1 comes before its uncle b.
			Assert.Equal(new[] { "a", "a1", "b" }, root.Navigate(n => n.Children).Select(n => n.Name));
			Assert.Equal(new[] { "root", "a", "a1", "b" }, root.Navigate(n => n.Children, true).Select(n => n.Name));
		}

		[Fact]
		public void CollectionsFillAndCopy()
		{
			ICollection<int> list = new List<int> { 1 };
			list.AddRange(new[] { 2, 3 });
			Assert.Equal(new[] { 1, 2, 3 }, list);
			// Replace empties the collection before adding, leaving only 9.
			list.Replace(new[] { 9 });
			Assert.Equal(new[] { 9 }, list);

			var values = new NameValueCollection { { "a", "1" }, { "b", "2" }, { "b", "3" } };
			var dictionary = values.ToDictionary();
			Assert.Equal("1", dictionary["a"]);
			// NameValueCollection keeps both values for "b", and the copy gets them joined by a
			// comma.
			Assert.Equal("2,3", dictionary["b"]);
		}

		[Fact]
		public void ConvertTextToTypedValues()
		{
			var guid = Guid.NewGuid();
			Assert.Equal(42, Conversion.Convert("42", typeof(int)));
			Assert.Equal(7, Conversion.Convert(" ", typeof(int), 7));
			Assert.Null(Conversion.Convert("", typeof(int?)));
			Assert.Equal(5, "5".To<int?>());
			// Enum names match regardless of case.
			Assert.Equal(DayOfWeek.Friday, "friday".To<DayOfWeek>());
			Assert.Equal(guid, guid.ToString().To<Guid>());
			Assert.Equal(3, "".To(3));
			Assert.Equal(new[] { 1, 2 }, new[] { "1", "2" }.ToArray<int>());
			Assert.Equal(8L, ((object)"8").To<long>());
			Assert.Equal(new[] { true, false }, new object[] { "true", "False" }.ToArray<bool>());
		}

		[Fact]
		public void ConvertRejectsBlankValueTypesAndUnsupportedTypes()
		{
			Assert.Throws<ArgumentNullException>(() => Conversion.Convert(" ", typeof(int)));
			Assert.Throws<ArgumentNullException>(() => ((string)null).To<DateTime>());
			// Blank text converted to string gives null, not the blank text.
			Assert.Null(" ".To<string>());
			Assert.Throws<ArgumentException>(() => Conversion.Convert("1", typeof(TimeSpan)));
		}

		[Fact]
		public void ObjectHelpers()
		{
			var stream = new MemoryStream();
			var kept = stream;
			// Dispose by reference disposes the stream and clears the variable; calling it again
			// on the now-null variable must not throw.
			this.Dispose(ref stream);
			Assert.Null(stream);
			Assert.False(kept.CanRead);
			Objects.Dispose(ref stream);

			string seen = null;
			Assert.True(((object)"text").IsDo<string>(s => seen = s));
			Assert.Equal("text", seen);
			// IsDo runs the action only when the object is of the asked type, so seen keeps
			// "text".
			Assert.False(((object)4).IsDo<string>(s => seen = null));
			Assert.Equal("text", seen);

			var node = new Node { Name = "n" };
			Assert.Equal("n", node.Get(n => n.Name));
			Assert.Null(((Node)null).Get(n => n.Name));

			Assert.True(2.In(new[] { 1, 2 }));
			Assert.False(3.In(new[] { 1, 2 }));

			var array = new[] { 1, 2 };
			var clone = array.CloneTyped();
			Assert.NotSame(array, clone);
			Assert.Equal(array, clone);
		}

		[Fact]
		public void StringHelpers()
		{
			Assert.Equal("a, b", new List<string> { "a", "b" }.Join());
			Assert.Equal("a-b", Strings.Join(new[] { "a", "b" }, "-"));
			Assert.True("x ".IsContent());
			Assert.True(" \t".IsNothing());
			Assert.True(((string)null).IsNothing());
			Assert.Equal("ab", "abc".Truncate(2));
			Assert.Equal("abc", "abc".Truncate(3));
			// Words split only where a lowercase letter meets an uppercase one: "OrderLineId"
			// becomes "Order Line Id", while "HTMLPage" has no such boundary and stays whole.
			Assert.Equal("Order Line Id of HTMLPage", "OrderLineId of HTMLPage".FromPascalCase());
		}

		[Fact]
		public void FalseRequirementsThrowTheirException()
		{
			Assert.Throws<ArgumentNullException>(() => ((IEnumerable<string>)null).Join());
			Assert.Throws<ArgumentNullException>(() => Strings.Join(new[] { "a" }, null));
			Assert.Throws<ArgumentNullException>(() => Strings.Join(new[] { "a", null }));
			Assert.Throws<ArgumentNullException>(() => ((string)null).Truncate(1));
			// Truncate to the text's own length returns it unchanged, but a length of zero is out
			// of range.
			Assert.Throws<ArgumentOutOfRangeException>(() => "abc".Truncate(0));
			Assert.Throws<ArgumentNullException>(() => " ".FromPascalCase());
		}
	}
}
