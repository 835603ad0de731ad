/*
 * Checks the Expr helpers, which read the member a lambda touches, with or without a parameter,
 * and the attribute helpers on MemberInfo, using the small Model class.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Fentevan.Dynamics;
using Xunit;

namespace Fentevan.Tests
{
	public class DynamicsTests
	{
		class Model
		{
			[Description("the name")]
			public string Name { get; set; }

			public Model Inner { get; set; }

			public int Count { get; set; }

			public void Reset()
			{
			}
		}

		[Fact]
		public void ExprFindsMembersFromLambdas()
		{
			var model = new Model();
			// Info returns the same PropertyInfo that reflection finds by name.
			Assert.Equal(typeof(Model).GetProperty("Count"), Expr.Info<Model>(m => m.Count));
			// For a chain of accesses the last member's name is given: Name, not Inner.
			Assert.Equal("Name", Expr.Name<Model>(m => m.Inner.Name));
			Assert.Equal("Inner", Expr.Name(() => model.Inner));
			Assert.Equal("Reset", Expr.Info<Model>(m => m.Reset()).Name);
			Assert.Equal("Reset", Expr.Info(() => model.Reset()).Name);
			// Mapper returns a function that maps such a lambda to its member's name.
			Assert.Equal("ToString", Expr.Mapper<Model>()(m => m.ToString()));
		}

		[Fact]
		public void ExprRejectsOtherShapes()
		{
			// A constant or a constructor call touches no member, so both are out of range.
			Assert.Throws<ArgumentOutOfRangeException>(() => Expr.Info(() => 5));
			Assert.Throws<ArgumentOutOfRangeException>(() => Expr.Info<Model>(m => new Model()));
		}

		[Fact]
		public void ReflectionReadsAttributes()
		{
			MemberInfo name = typeof(Model).GetProperty("Name");
			MemberInfo count = typeof(Model).GetProperty("Count");
			// Name has one Description attribute; Count has none, so GetAttribute gives null and
			// HasAttribute false.
			Assert.Single(name.GetAttributes<DescriptionAttribute>());
			Assert.Equal("the name", name.GetAttribute<DescriptionAttribute>().Description);
			Assert.Null(count.GetAttribute<DescriptionAttribute>());
			Assert.True(name.HasAttribute<DescriptionAttribute>());
			Assert.False(count.HasAttribute<DescriptionAttribute>());
		}
	}
}
