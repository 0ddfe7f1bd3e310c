namespace ArtOfTest.WebAii.Design.Data
{
    /// <summary>
    /// Data sources data types supported
    /// </summary>
    enum TestDataType
    {
        /// <summary>
        /// None is the last member, so its underlying value is 4 and not 0. A default-initialized
        /// field therefore reads as BuiltInGrid.
        /// </summary>
        BuiltInGrid,
        CSVFile,
        XmlFile,
        DataBaseSource,
        None
    }
}
