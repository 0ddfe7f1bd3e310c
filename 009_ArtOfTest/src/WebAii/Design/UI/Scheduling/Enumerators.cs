namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    /// <summary>
    /// Database kinds the scheduling UI can name.
    /// </summary>
    internal enum DataBases
    {
        MSSQL,
        Oracle,
        MySQL,
        SqlAnywhere,
        Firebird,
        Azure,
        SqlCe,
        VistaBd,
        SQLite
    }

    /// <summary>
    /// Answer chosen when changing a recurring scheduled run; NotSet is the first member, so it is
    /// the default value.
    /// </summary>
    internal enum RecurringRunUpdateOption
    {
        /// <summary>
        /// No choice was made
        /// </summary>
        NotSet,
        /// <summary>
        /// Edit the test list, occurrence specific changes will be reverted
        /// </summary>
        Edit,
        /// <summary>
        /// Delete the test list and all occurrences
        /// </summary>
        Delete,
        /// <summary>
        /// Delete the selected occurrence
        /// </summary>
        DeleteOccurrence
    }

    /// <summary>
    /// Wizard pages, declared in the order they appear.
    /// </summary>
    internal enum ScheduleTestListWizardState
    {
        TestLists,
        StartTimeRecurring,
        Machines,
        Notification
    }
}
