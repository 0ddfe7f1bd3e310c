using System;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts
{
	/// <summary>
	/// Encapsulates the HTML table control specific according to its attributes
	/// </summary>
	public class AssertTable : BaseControlAssert<HtmlTable>
	{
		private bool _throwOnFailure = true;

		/// <summary>
		/// Base constructor Calls the baseclass's contructor
		/// </summary>
		public AssertTable()
		{ }

		/// <summary>
		/// Calls the baseclass's contructor and passes table
		/// </summary>
		/// <param name="table">HtmlTable</param>
		public AssertTable(HtmlTable table) : base(table)
		{ }

		/// <summary>
		/// Internal callers can turn off throwing; the public constructors keep it on.
		/// </summary>
		internal AssertTable(HtmlTable table, bool throwOnFailure) : this(table)
		{
			_throwOnFailure = throwOnFailure;
		}

		/// <summary>
		/// Compares actual number of rows to  expected number according to the defined compare type
		/// </summary>
		/// <param name="compareType">NumberCompareType</param>
		/// <param name="expected">int</param>
		/// <returns>bool</returns>
		public bool RowCount(NumberCompareType compareType, int expected)
		{
			// Rows.Count is compared as is, so an empty table has zero rows.
			return AssertNumber(Target.Rows.Count, expected, compareType, _throwOnFailure);
		}

		/// <summary>
		/// Compares actual number of rows to a row range according to the defined compare type
		/// </summary>
		/// <param name="range">NumberRangeCompareType</param>
		/// <param name="lowerEnd">int</param>
		/// <param name="upperEnd">int</param>
		/// <returns>bool</returns>
		public bool RowRange(NumberRangeCompareType range, int lowerEnd, int upperEnd)
		{
			int actual = Target.Rows.Count;

			return Assert(NumberCompareRange(actual, lowerEnd, upperEnd, range),
				"Row count out of range", String.Format("{0}-{1}", lowerEnd, upperEnd),
				actual.ToString(), _throwOnFailure);
		}

		/// <summary>
		/// Compares actual number of columns to the expected according to the defined compare type
		/// </summary>
		/// <param name="compareType">NumberCompareType</param>
		/// <param name="expected">int</param>
		/// <returns>bool</returns>
		public bool ColumnCount(NumberCompareType compareType, int expected)
		{
			// GetColumnCount returns -1 when there are no rows and has already reported the
			// failure.
			int actual = GetColumnCount();

			if(actual != -1)
			{
				return AssertNumber(actual, expected, compareType, _throwOnFailure);
			}

			// An empty table fails without a second assertion.
			return false;
		}

		/// <summary>
		/// Compares actual number of columns to a columns range even if different rows have another number of columns
		/// according to the defined compare type
		/// </summary>
		/// <param name="compareType">NumberRangeCompareType</param>
		/// <param name="lowerEnd">int</param>
		/// <param name="upperEnd">int</param>
		/// <returns>bool</returns>
		public bool ColumnRange(NumberRangeCompareType compareType, int lowerEnd, int upperEnd)
		{
			// Unlike ColumnCount, -1 from an empty table is passed on to the range check and shows
			// in the failure message.
			int actual = GetColumnCount();

			return Assert(NumberCompareRange(actual, lowerEnd, upperEnd, compareType),
				"Column count out of range", String.Format("{0}-{1}", lowerEnd, upperEnd),
				actual.ToString(), _throwOnFailure);
		}

		/// <summary>
		/// Cheks if the table contains any of the  substrings according to the defined compare type
		/// </summary>
		/// <param name="compareType">StringCompareType</param>
		/// <param name="expectedString">string</param>
		/// <returns>bool</returns>
		public bool Contains(StringCompareType compareType, string expectedString)
		{
			// Searches the table's combined inner text, so the string may span cells.
			return AssertString(expectedString, Target.InnerText, compareType, _throwOnFailure);
		}

		/// <summary>
		/// Counts cells in the first row only; later rows with other cell counts do not change the
		/// result.
		/// </summary>
		private int GetColumnCount()
		{
			if(Target.Rows.Count > 0)
			{
				return Target.Rows[0].Cells.Count;
			}
			else
			{
				Assert(false,
					"Table does not contain any rows/columns", NotFound, NotFound,
					_throwOnFailure);
				return -1;
			}
		}
	}
}
