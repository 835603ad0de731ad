/*
 * Keeps the context per thread by using a thread-static field.
 */
using System;

namespace Fentevan.Data.DataContexts
{
	public class ThreadContextStore<TContext> : IContextStore<TContext> where TContext : class
	{
		/// <summary>
		/// There is one slot per TContext per thread, shared by all instances.
		/// </summary>
		[ThreadStatic]
		static TContext _Storage;
		public TContext Context
		{
			get
			{
				return _Storage;
			}
			set
			{
				_Storage = value;
			}
		}
	}
}
