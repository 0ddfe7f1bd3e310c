/*
 * Holds summary values for one test result: name, outcome, timing, pass/fail/not-run counts,
 * status flags and per-test data. It has no logic of its own, and its properties are set after
 * construction.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.UI.Reporting.ViewModel;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    internal class LightResultParams
    {
        internal LightResultParams()
        {
        }
        internal string Name { get; set; }
        internal bool IsPassed { get; set; }
        internal Guid Id { get; set; }
        internal DateTime StartTime { get; set; }
        internal int PassedCount { get; set; }
        internal int FailedCount { get; set; }
        internal int NotRunCount { get; set; }
        internal bool IsTestResultsDataLoaded { get; set; }
        internal bool IsRerun { get; set; }
        internal bool IsComplete { get; set; }
        internal bool HasWarnings { get; set; }
        /// <summary>
        /// No default is assigned, so this stays null until set.
        /// </summary>
        internal IList<TestResultData> TestResultsData { get; set; }
    }
}
