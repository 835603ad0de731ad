/*
 * Attribute lookup extensions on MemberInfo, built on GetCustomAttributes with inherited
 * attributes included.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Reflection;

namespace Fentevan.Dynamics
{
	public static class Reflection
	{
		public static IEnumerable<TAttribute> GetAttributes<TAttribute>(this MemberInfo member) where TAttribute : System.Attribute
		{
			Contract.Requires(member != null);
			// The cast holds because GetCustomAttributes already filters by TAttribute.
			return member.GetCustomAttributes(typeof(TAttribute), true).Cast<TAttribute>();
		}

		public static TAttribute GetAttribute<TAttribute>(this MemberInfo member) where TAttribute : System.Attribute
		{
			Contract.Requires(member != null);
			// Returns null when the member has no such attribute.
			return member.GetAttributes<TAttribute>().FirstOrDefault();
		}

		public static bool HasAttribute<TAttribute>(this MemberInfo member) where TAttribute : System.Attribute
		{
			Contract.Requires(member != null);
			return member.GetAttributes<TAttribute>().Any();
		}
	}
}
