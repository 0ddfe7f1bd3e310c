/*
 * Kinds of test data source; the values run 0 to 7, with None as 4.
 */
using System;

namespace ArtOfTest.Common.Design.Data
{
    public enum TestDataType
    {
        BuiltInGrid,
        CSVFile,
        XmlFile,
		Excel = 5,
        DataBaseSource = 3,
		WebService = 6,
		Object = 7,
        None = 4
    }
}
