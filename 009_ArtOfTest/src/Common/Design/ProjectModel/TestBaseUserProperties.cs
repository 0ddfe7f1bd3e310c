namespace ArtOfTest.Common.Design.ProjectModel
{
    using System;
    using System.ComponentModel;

    using ArtOfTest.Common.Design.Data;

    /// <summary>
    /// This class is used to wrap up user properties on a TestBase class.
    /// </summary>
    public class TestBaseUserProperties
    {
        /// <summary>
        /// Creates and initializes a new instance of this class.
        /// </summary>
        /// <param name="test"></param>
        public TestBaseUserProperties(TestBase test)
        {
            // Copies the values once and keeps no reference to the test, so edits made through
            // this object never reach the test by themselves. The test must not be null.
            Init(test);
        }

        private void Init(TestBase test)
        {
            this.CustomProperty1 = test.CustomProperty1;
            this.CustomProperty2 = test.CustomProperty2;
            this.CustomProperty3 = test.CustomProperty3;
            this.DataEnabled = test.DataEnabled;
            // One-based rows. "3:5" means rows 3 to 5, ":3" the first three, and "3:" row three to
            // the end.
            this.DataRange = test.DataRange;
            // Properties with private setters are shown read-only in a property grid; only Init
            // assigns them.
            this.DataType = test.DataType;
            this.Description = test.Description;
            this.IsDataDriven = test.IsDataDriven;
            this.Name = test.Name;
            this.Owner = test.Owner;
            this.Path = test.Path;
            this.Priority = test.Priority;
            this.Source = test.Source;
            // Copied for display only and cannot be edited here.
            this.UniqueId = test.UniqueId;
        }

        /// <summary>
        /// Gets or sets the custom property 1 value.
        /// </summary>
        [Category("Misc")]
        [Description("User-defined value")]
        public string CustomProperty1 { get; set; }

        /// <summary>
        /// Gets or sets the custom property 2 value.
        /// </summary>
        [Category("Misc")]
        [Description("User-defined value")]
        public string CustomProperty2 { get; set; }

        /// <summary>
        /// Gets or sets the custom property 3 value.
        /// </summary>
        [Category("Misc")]
        [Description("User-defined value")]
        public string CustomProperty3 { get; set; }

        /// <summary>
        /// Gets or set whether data driven testing is enabled.
        /// </summary>
        [Category("Data")]
        [Description("Whether data driven testing is enabled (if test is bound to a source)")]
        public bool DataEnabled { get; set; }

        /// <summary>
        /// Gets or sets the data range if the test is data driven.
        /// </summary>
        [Category("Data")]
        [Description("Defines a data range to execute within the datasource set on data driven test. Range is 1 based. (Format: 'StartRow:EndRow' [i.e. '3:5' ]   or 'SingleRow' or ':3' (first three) or '3:' (three to end))")]
        public string DataRange { get; set; }

        /// <summary>
        /// Gets the data type to be used for test data
        /// </summary>
        [Category("Data")]
        [Description("The data source type associated with this test")]
        public TestDataType DataType { get; private set; }

        /// <summary>
        /// Gets or set the description of this test case.
        /// </summary>
        [Category("Attributes")]
        [Description("Description of this test")]
        public string Description { get; set; }

        /// <summary>
        /// Gets a value whether this test case is data driven.
        /// </summary>
        [Category("Data")]
        [Description("Whether the test is data driven or not")]
        public bool IsDataDriven { get; private set; }

        /// <summary>
        /// Gets the name of the test case.
        /// </summary>
        [Category("Attributes")]
        [Description("The name of this test case")]
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets the owner of this test case.
        /// </summary>
        [Category("Attributes")]
        [Description("This test case's owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Gets the test file path.
        /// </summary>
        [Category("Attributes")]
        [Description("The test file path relative to the project")]
        public string Path { get; private set; }

        /// <summary>
        /// Gets or sets the priority of this test case.
        /// </summary>
        [Category("Attributes")]
        [Description("This test case's priority")]
        public int Priority { get; set; }

        /// <summary>
        /// Gets the path of the data source set with this test.
        /// </summary>
        [Category("Data")]
        [Description("The data source bound to this test")]
        public string Source { get; private set; }

        /// <summary>
        /// Gets the unique id of this test case.
        /// </summary>
        [Category("Attributes")]
        [Description("The test case unique identifier generated by Test Studio.")]
        public Guid UniqueId { get; private set; }
    }
}
