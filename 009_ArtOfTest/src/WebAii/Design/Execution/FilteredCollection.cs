using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// A list of objects (tests, run results) with the ones a filter matches (written from its derived collections).
    /// </summary>
    public abstract class FilteredCollection<T> : List<T>
    {
        protected FilteredCollection()
        {
        }

        protected FilteredCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public abstract List<T> GetObjectList(Filter filter);
    }
}
