/*
 * Wraps a bool with implicit conversions both ways; default(SecurityResult) converts to false.
 */
using System.Diagnostics.Contracts;

namespace Fentevan.Security
{
	public struct SecurityResult
	{
		private readonly bool Value;

		private SecurityResult(bool value)
		{
			Value = value;
		}

		public static implicit operator bool(SecurityResult value)
		{
			return value.Value;
		}

		public static implicit operator SecurityResult(bool value)
		{
			return new SecurityResult(value);
		}
	}
}
