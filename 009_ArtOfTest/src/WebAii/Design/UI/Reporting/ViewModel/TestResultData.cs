namespace ArtOfTest.WebAii.Design.UI.Reporting.ViewModel
{
    /// <summary>
    /// One test's entry in a run's summary for the test list runs report (declared in no file of the first commit;
    /// written from its callers: the light result's parameters keep a run's entries, and the runs report matches each
    /// one to the project's test by its id to show the test's current priority).
    /// </summary>
    public class TestResultData
    {
        /// <summary>
        /// The id of the test that ran (a Guid's text; a test not of the project has one that is found nowhere).
        /// </summary>
        public string TestId { get; set; }

        public int Priority { get; set; }
    }
}
