using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Tests of a folder (FolderNode.GetTests), from which a dynamic test list's filter picks those it runs
    /// (written from the scheduling service's run, after RunResultsCollection).
    /// </summary>
    public class TestCollection : FilteredCollection<Test>
    {
        /// <summary>
        /// Returns the matching tests in collection order.
        /// </summary>
        public override List<Test> GetObjectList(Filter filter)
        {
            List<Test> l = new List<Test>();
            foreach (Test t in this)
            {
                if (filter.Match(t))
                {
                    l.Add(t);
                }
            }
            return l;
        }
    }
}
