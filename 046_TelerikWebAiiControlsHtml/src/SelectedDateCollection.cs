namespace Telerik.WebAii.Controls.Html
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;

    /// <summary>
    /// Collection of dates.
    /// </summary>
    [Serializable]
    public class SelectedDateCollection : Collection<DateTime>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedDateCollection"/> class.
        /// </summary>
        public SelectedDateCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedDateCollection"/> class.
        /// </summary>
        /// <param name="list">The list.</param>
        public SelectedDateCollection(System.Collections.Generic.IList<DateTime> list)
            : base(list)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectedDateCollection"/> class.
        /// </summary>
        /// <param name="datesArray">Array of DateTime objects.</param>
        public SelectedDateCollection(DateTime[] datesArray)
            : base(new ReadOnlyCollection<DateTime>(datesArray))
        {
        }

        /// <summary>
        /// Compares the current collection to the passed collection.
        /// </summary>
        /// <param name="dates">The reference object.</param>
        /// <returns>Indication whether they match.</returns>
        /// <exception cref="System.ArgumentException">if results not match.</exception>
        public bool Matches(SelectedDateCollection dates)
        {
            // Reports a mismatch by throwing rather than by returning false. So true is the only
            // value this method ever returns.
            if (Items.Count != dates.Items.Count)
            {
                throw new ArgumentException(string.Format("Item count fails: [{0}] vs. [{1}]!", Items.Count, dates.Items.Count));
            }

            // Compares position by position, so the same dates in a different order do not match.
            for (int i = 0; i < Items.Count; i++)
            {
                int compareResult = Items[i].CompareTo(dates.Items[i]);

                if (compareResult != 0)
                {
                    throw new ArgumentException(
                    string.Format("Comparison of [{0}] and [{1}] results in [{2}]!", Items[i], dates.Items[i], compareResult));
                }
            }

            return true;
        }

        /// <summary>
        /// Generates expression that initializes collection.
        /// </summary>
        /// <returns>The code expression that initializes collection with the selected dates.</returns>
        public string InitializeCodeExpression()
        {
            string toReturn = string.Empty;
            const string CreateDateTimeString = "DateTime.Parse(\"{0}\"), ";
            foreach (DateTime date in this.Items)
            {
                // Emits one Parse call per date, using the current culture's short date form, each
                // followed by ", ".
                toReturn += string.Format(CultureInfo.CurrentCulture, CreateDateTimeString, date.ToShortDateString());
            }

            // Removes the trailing ", ". For example, two dates give "DateTime.Parse(\"a\"),
            // DateTime.Parse(\"b\")". An empty collection leaves the braces empty.
            if (toReturn.Length >= 2)
            {
                toReturn = toReturn.Substring(0, toReturn.Length - 2);
            }

            return "new SelectedDateCollection(new DateTime[] { " + toReturn + " })";
        }
    }
}
