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
			var retval = member.GetCustomAttributes(typeof(TAttribute), true).Cast<TAttribute>();
			return retval;
		}

		public static TAttribute GetAttribute<TAttribute>(this MemberInfo member) where TAttribute : System.Attribute
		{
			Contract.Requires(member != null);
			var retval = member.GetAttributes<TAttribute>().FirstOrDefault();
			return retval;
		}

		public static bool HasAttribute<TAttribute>(this MemberInfo member) where TAttribute : System.Attribute
		{
			Contract.Requires(member != null);
			var retval = member.GetAttributes<TAttribute>().Any();
			return retval;
		}
	}
}
