/*
 * Carries paging, ordering and field filters as plain settable data with no checks of its own;
 * each property may be left null.
 */
namespace Fentevan.Data {
    public sealed class ViewFilter {
        public int? PageSize { get; set; }

        public int? PageIndex { get; set; }

        public Ordering[] Orderings { get; set; }

        public Filter[] Filters { get; set; }

        public struct Filter {
            public string Field { get; set; }

            public string Value { get; set; }
        }

        /// <summary>
        /// A field sorts ascending unless IsDescending is set, because a new bool is false.
        /// </summary>
        public struct Ordering {
            public string Field { get; set; }

            public bool IsDescending { get; set; }
        }
    }
}
