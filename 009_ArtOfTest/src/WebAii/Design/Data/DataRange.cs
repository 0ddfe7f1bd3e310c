/*
 * Cuts a DataTable down to a 1-based row range given as a string. GetRange calls SetRange, which
 * parses the string into _firstIteration and _lastIteration and sets _rangeSet. It then converts
 * those bounds to 0-based indices, checks them with ValidateIndices and imports the rows into a
 * schema-only clone. The parsed bounds stay on the instance and are exposed through the read-only
 * properties.
 */
using System;
using System.Linq;
using System.Data;

namespace ArtOfTest.WebAii.Design.Data
{
    internal class DataRange
    {
        bool _rangeSet;
        /// <summary>
        /// -1 marks an open end of the range; otherwise the field holds the 1-based row number as
        /// parsed.
        /// </summary>
        int _firstIteration = -1;
        int _lastIteration = -1;

        #region Methods

        public DataRange()
        {
            
        }

        /// <summary>
        /// Returns entiretable itself, not a copy, when the string is empty or fails to parse or
        /// the table has no rows. With 10 rows, "3:5" keeps indices 2..4, ":3" keeps 0..2, "4:"
        /// keeps 3..9 and "3" keeps index 2 alone. Bounds past the last row throw from
        /// ValidateIndices, and GetRange does not catch that.
        /// </summary>
        public DataTable GetRange(string rangeString, DataTable entiretable)
        {
            string erro;
            if (SetRange(rangeString, out erro) && _rangeSet && entiretable.Rows.Count > 0)
            {
                DataTable table = entiretable.Clone();
                int firstIt = _firstIteration == -1 ? 0 : _firstIteration - 1;
                int lastIt = _lastIteration == -1 ? entiretable.Rows.Count - 1 : _lastIteration - 1;
                ValidateIndices(firstIt, lastIt, entiretable.Rows.Count);
                for (int i = firstIt; i <= lastIt; i++)
                {
                    table.ImportRow(entiretable.Rows[i]);
                }
                return table;
            }
            return entiretable;
        }

        /// <summary>
        /// The messages give positions in 1-based form by adding one back. The second test reduces
        /// to endIndex &gt;= rowCount.
        /// </summary>
        private void ValidateIndices(int startIndex, int endIndex, int rowCount)
        {
            if (startIndex > rowCount - 1)
            {
                throw new IndexOutOfRangeException(string.Format("Start range is invalid for current datasource. DataSource row count '{0}', range start index '{1}'", rowCount, startIndex + 1));
            }
            
            if (startIndex + (endIndex - startIndex) >= rowCount)
            {
                throw new IndexOutOfRangeException(string.Format("Range is invalid for current datasource. DataSource row count: '{0}', range: '{1}'", rowCount, string.Format("{0}-{1}",startIndex+1,endIndex+1)));
            }
        }

        /// <summary>
        /// On failure it returns false, clears _rangeSet and puts the exception text in error.
        /// Failures include int.Parse errors on non-numeric or overflowing text and an explicit
        /// zero, and all of them end in the catch. A lone number with no colon sets both bounds to
        /// the same row.
        /// </summary>
        public bool SetRange(string rangeString, out string error)
        {
            try
            {
                if (string.IsNullOrEmpty(rangeString))
                {
                    _rangeSet = false;
                }
                else
                {
                    string[] values = rangeString.Trim().Split(':');
                    if (values.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(values[0]))
                        {
                            _firstIteration = int.Parse(values[0]);
                            if (_firstIteration == 0)
                            {
                                throw new IndexOutOfRangeException("Range is 1 based. Zero is not a valid.");
                            }
                        }

                        if (!string.IsNullOrEmpty(values[1]))
                        {
                            _lastIteration = int.Parse(values[1]);
                            if (_lastIteration == 0)
                            {
                                throw new IndexOutOfRangeException("Range is 1 based. Zero is not a valid.");
                            }
                        }
                    }
                    else
                    {
                        _firstIteration = int.Parse(values[0]);
                        _lastIteration = _firstIteration;
                    }
                    _rangeSet = true;
                }
                error = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                error = "Invalid data range format. Valid range formats are (3:40, 3, :3, 4:). Error: " + ex.ToString();
                _rangeSet = false;
                return false;
            }
        }
        #endregion

        #region Properties

        public int FirstIteration
        {
            get { return _firstIteration; }
        }

        public int LastIteration
        {
            get { return _lastIteration; }
        }

        public bool IsRangeSet
        {
            get { return _rangeSet; }
        }

        #endregion
    }
}
