using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace Fentevan.Data
{
	/// <summary>
	/// Represents a page of results, with the array of items as well as information
	/// on where the page is within the full results and some helper methods for making paging easier.
	/// This is not thread safe. 
	/// </summary>
	public class FilteredResult<TItem> : IEnumerable<TItem>
	{
		public TItem[] Items
		{
			get;
			set;
		}

		public int TotalCount
		{
			get;
			set;
		}

		public int PageIndex
		{
			get;
			set;
		}

		public int PageSize
		{
			get;
			set;
		}

		public int Count
		{
			get
			{
				return Items.Length;
			}
		}

		public IEnumerator<TItem> GetEnumerator()
		{
			Contract.Ensures(Contract.Result<IEnumerator<TItem>>() != null);
			return ((IEnumerable<TItem>)Items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			Contract.Ensures(Contract.Result<IEnumerator>() != null);
			return GetEnumerator();
		}
	}
}
