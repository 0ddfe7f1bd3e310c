/*
 * Parses a one-based row range string and copies just those rows into a new table with the same
 * schema. FilterRange is the entry point: with no range it returns the table unchanged; otherwise
 * a fresh DataRange parses the string with SetRange and GetRange slices. A malformed range falls
 * back to the whole table, while a well-formed range beyond the row count throws.
 */
using System;

namespace ArtOfTest.Common.Design.Data
{
    internal class DataRange
    {
        private bool _rangeSet;
        /// <summary>
        /// -1 means the bound was not given: an open start means row 1 and an open end means the
        /// last row.
        /// </summary>
        private int _firstIteration = -1;
        private int _lastIteration = -1;

        #region Constructor
        public DataRange()
        {
        }
        #endregion

        public static System.Data.DataTable FilterRange( DataInfo info, System.Data.DataTable fullTable)
        {
            if (!string.IsNullOrEmpty(info.DataRangeString))
            {
                DataRange dataRange = new DataRange();
                return dataRange.GetRange(info.DataRangeString, fullTable);
            }
            return fullTable;
        }

        #region Public Methods/Props
        public System.Data.DataTable GetRange(string rangeString, System.Data.DataTable entiretable)
        {
            string error;
            if (SetRange(rangeString, out error))
            {
                if (_rangeSet && entiretable.Rows.Count > 0)
                {
                    // Get required range.
                    System.Data.DataTable dt = entiretable.Clone();

                    // Converts one-based bounds to zero-based indices. Example: '3:8' on 10 rows
                    // gives index 2 and endIndex 7, so rows 3 through 8 are copied; ':3' gives
                    // indices 0 to 2.
                    int index = _firstIteration == -1 ? 0 : _firstIteration-1;
        
                    int endIndex = _lastIteration == -1 ? entiretable.Rows.Count-1 : _lastIteration-1;

                    ValidateIndices(index, endIndex, entiretable.Rows.Count);

                    // If the start is after the end, as in '8:3', the loop runs zero times and an
                    // empty table with the source schema is returned.
                    for (int i = index; i <= endIndex; i ++)
                    {
                        dt.ImportRow(entiretable.Rows[i]);
                    }

                    return dt;
                }
            }

            // Reached when parsing failed, no range was set, or the source has no rows; the
            // original table is returned as is.
            return entiretable;
        }

        private void ValidateIndices(int startIndex, int endIndex, int rowCount)
        {
            if (startIndex > rowCount-1)
            {
                throw new IndexOutOfRangeException( string.Format("Start range is invalid for current datasource. DataSource row count '{0}', range start index '{1}'", rowCount, (startIndex+1)));
            }

            // This amounts to endIndex >= rowCount, so '3:12' on 10 rows throws.
            if ((startIndex + (endIndex - startIndex)) >= rowCount)
            {
                throw new IndexOutOfRangeException(string.Format("Range is invalid for current datasource. DataSource row count: '{0}', range: '{1}'", rowCount, string.Format("{0}-{1}", startIndex+1, endIndex+1)));
            }
        }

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
                    // Need to validate range.
                    string[] range = rangeString.Trim().Split(':');

                    // can either be from 3:
                    // 3:8
                    // :3

                    if (range.Length > 1)
                    {
                        // With a colon either side may be empty: '4:' sets only the start and ':3'
                        // only the end. Any parts after a second colon are ignored.
                        if (!string.IsNullOrEmpty(range[0]))
                        {
                            _firstIteration = int.Parse(range[0]);
                            if (_firstIteration == 0)
                            {
                                // Zero is rejected; the exception is caught below, so the caller
                                // just gets false.
                                throw new IndexOutOfRangeException("Range is 1 based. Zero is not a valid.");
                            }
                        }

                        if (!string.IsNullOrEmpty(range[1]))
                        {
                            _lastIteration = int.Parse(range[1]);
                            if (_lastIteration == 0)
                            {
                                throw new IndexOutOfRangeException("Range is 1 based. Zero is not a valid.");
                            }
                        }
                    }
                    else
                    {
                        // A lone number selects one row: '3' sets both bounds to 3.
                        _firstIteration = int.Parse(range[0]);
                        _lastIteration = _firstIteration;
                    }

                    _rangeSet = true;
                }

                error = string.Empty;
                return true;
            }
            catch (Exception e)
            {
                // Every parse failure, including non-numeric text, lands here. Bounds already
                // parsed stay set, but _rangeSet is cleared, so GetRange ignores them.
                error = "Invalid data range format. Valid range formats are (3:40, 3, :3, 4:). Error: " + e.ToString();
                _rangeSet = false;
                return false;
            }
        }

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
