/*
 * A serializable list of ints, used for grid row indexes. It compares itself with another
 * collection through their comma-joined text and can render itself as a C# expression that
 * rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.TestingFramework.Controls.KendoUI
{
    [Serializable]
    public class IndexesCollection : Collection<int>
    {
        public IndexesCollection() : base()
        { }

        public IndexesCollection(IList<int> list) : base(list)
        { }

        /// <summary>
        /// Wraps the array in a read-only collection, so Add or Remove on an instance built this
        /// way throws NotSupportedException.
        /// </summary>
        public IndexesCollection(int[] intArray) : base(new ReadOnlyCollection<int>(intArray))
        { }

        /// <summary>
        /// Returns true or throws ArgumentException carrying both values; it never returns false.
        /// Order counts, so {1,2} against {2,1} fails on content even though the counts match.
        /// </summary>
        public bool Matches(IndexesCollection indexesCollection)
        {
            if (this.Items.Count != indexesCollection.Items.Count)
                throw new ArgumentException(string.Format("Item count fails: [{0}] vs. [{1}]!", this.Items.Count, indexesCollection.Items.Count));
            else
            {
                string values1 = this.ConvertToString();
                string values2 = indexesCollection.ConvertToString();
                if (values1 != values2)
                    throw new ArgumentException(string.Format("The collection is {0}, the compared collection is {1}", values1, values2));
                else
                    return true;
            }
        }

        //Sample output string:  ("0,1,2,3")
        public string ConvertToString()
        {
            // Each int is boxed before the null filter, and a boxed int is never null, so every
            // element appears in the output.
            return string.Join(",", this.ToArray().Cast<object>().Where(n => n != null).Select(n => n.ToString()).ToArray());
        }

        public string InitializeCodeExpression()
        {
            // For {0,2} this yields "new IndexesCollection(new int[] { 0,2 })".
            return "new IndexesCollection(new int[] { " + this.ConvertToString() + " })";
        }
    }
}
