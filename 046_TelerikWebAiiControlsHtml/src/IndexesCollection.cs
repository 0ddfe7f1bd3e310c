/*
 * Holds a list of integer indexes that are compared and printed through one comma-joined text
 * form. Matches throws ArgumentException on a count or text mismatch and never returns false, and
 * InitializeCodeExpression turns the same text into C# source.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// This class holds logic for RadColorPicker indexes comparison.
    /// </summary>
    [Serializable]
    public class IndexesCollection : Collection<int>
    {

        public IndexesCollection()
        {
        }

        /// <summary>
        /// The given list is wrapped, not copied, so later changes to it show through.
        /// </summary>
        public IndexesCollection(System.Collections.Generic.IList<int> list)
            : base(list)
        {
        }

        /// <summary>
        /// The array is wrapped read-only, so Add or Remove on this instance throws
        /// NotSupportedException.
        /// </summary>
        public IndexesCollection(int[] intArray)
            : base(new ReadOnlyCollection<int>(intArray))
        {
        }

        /// <summary>
        /// Compares selected items in the palette with expected values.
        /// </summary>
        public bool Matches(IndexesCollection indexesCollection)
        {
            if (this.Items.Count != indexesCollection.Items.Count)
            {
                throw new ArgumentException(String.Format("Item count fails: [{0}] vs. [{1}]!", this.Items.Count, indexesCollection.Items.Count));
            }
            string first = this.ConvertToString();
            string second = indexesCollection.ConvertToString();
            // Order counts: {1,2} against {2,1} gives "1,2" versus "2,1" and throws.
            if (first != second)
            {
                throw new ArgumentException(String.Format("The collection is {0}, the compared collection is {1}", first, second));
            }
            return true;
        }

        public string ConvertToString()
        {
            // {3,10} gives "3,10"; an empty collection gives "".
            return String.Join(",", this.ToArray().Cast<object>().Where(n => n != null).Select(n => n.ToString()).ToArray());
        }

        public string InitializeCodeExpression()
        {
            // For {3,10} this yields "new IndexesCollection(new int[] { 3,10 })".
            return "new IndexesCollection(new int[] { " + this.ConvertToString() + " })";
        }
    }
}
