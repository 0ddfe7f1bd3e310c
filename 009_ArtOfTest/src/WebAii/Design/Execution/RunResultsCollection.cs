/*
 * Wraps a list of run results and picks subsets of it by a time window or by a Filter. Each query
 * walks the collection once and returns a new list in enumeration order.
 */
using System;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.Execution
{
    public class RunResultsCollection : FilteredCollection<RunResult>
    {
        public RunResultsCollection(List<RunResult> results)
            : base(results)
        { }

        public List<RunResult> GetRunResultsBetween(DateTime start, DateTime end)
        {
            List<RunResult> rr = new List<RunResult>();
            foreach (RunResult r in this)
            {
                // Both bounds are exclusive and the whole run must fit. With a window of 10:00 to
                // 11:00, a run from 10:00 to 10:30 is left out because its start equals the bound.
                if (start.CompareTo(r.StartTime) < 0 && end.CompareTo(r.EndTime) > 0)
                {
                    rr.Add(r);
                }
            }
            return rr;
        }

        public List<RunResult> GetRunResultsStartedBetween(DateTime start, DateTime end)
        {
            List<RunResult> rr = new List<RunResult>();
            foreach (RunResult r in this)
            {
                DateTime start2 = r.StartTime;
                // Only the start time is tested, so a run that begins inside the window is kept
                // even if it ends after it.
                if (start.CompareTo(start2) < 0 && end.CompareTo(start2) > 0)
                {
                    rr.Add(r);
                }
            }
            return rr;
        }

        public override List<RunResult> GetObjectList(Filter filter)
        {
            List<RunResult> l = new List<RunResult>();
            foreach (RunResult r in this)
            {
                if (filter.Match(r))
                {
                    l.Add(r);
                }
            }
            return l;
        }
    }
}
