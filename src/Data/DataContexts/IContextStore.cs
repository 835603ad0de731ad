/*
 * Contract for holding one context object of a reference type.
 */
namespace Fentevan.Data.DataContexts
{
	public interface IContextStore<TContext> where TContext : class
	{
		TContext Context { get; set; }
	}
}
