/*
 * Wraps an execution test result for display, exposing its fields as text, local time or a status
 * image. Each property reads straight from the stored result, and only the iteration label is kept
 * separately, parsed once by the second constructor.
 */
using System;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TestResultItem
    {
        /// <summary>
        /// Browser is the only member that checks this for null, and it returns null when the
        /// result is missing.
        /// </summary>
        private Execution.TestResult result;
        public TestResultItem(Execution.TestResult result)
        {
            this.result = result;
        }

        /// <summary>
        /// A null iteration leaves _iteration null, the same as the one-argument constructor.
        /// </summary>
        public TestResultItem(Execution.TestResult result, string iteration)
        {
            this.result = result;
            if (iteration != null)
            {
                // "Iteration 3" becomes "3"; Replace removes every occurrence of the text, not
                // only a leading one.
                _iteration = iteration.Replace("Iteration ", string.Empty);
            }
        }

        public Execution.TestResult TestResult
        {
            get { return result; }
        }

        public string Browser
        {
            get
            {
                if (result == null)
                {
                    return null;
                }
                
                // BrowserType.NotSet yields null rather than the text "NotSet", so no browser is
                // shown.
                if (result.Browser == ArtOfTest.WebAii.Core.BrowserType.NotSet)
                {
                    return null;
                }
                
                return result.Browser.ToString();
            }
        }

        public string TestPath
        {
            get { return result.TestPath; }
        }

        private string _iteration;

        public string Iteration
        {
            get { return _iteration; }
        }

        public DateTime EndTime
        {
            // ToLocalTime treats a DateTime of Unspecified kind as UTC before converting it.
            get { return result.EndTime.ToLocalTime(); }
        }

        public string PassedTotal
        {
            get
            {
                // For example, 4 passed steps out of 5 gives "4/5".
                return string.Format("{0}/{1}", result.TotalPassedSteps, result.AllTestStepCount);
            }
        }

        public byte[] ResultImage
        {
            get
            {
                switch (result.Result)
                {
                    case ArtOfTest.Common.Design.ResultType.Pass:
                        return RunResultNode.TestPassImageBytes;
                    case ArtOfTest.Common.Design.ResultType.Fail:
                        return RunResultNode.TestFailImageBytes;
                    // NotRun and any unlisted result type both show the not-run image.
                    case ArtOfTest.Common.Design.ResultType.NotRun:
                    default:
                        return RunResultNode.TestNotRunImageBytes;
                }
            }
        }

        /// <summary>
        /// Shows the outcome name, such as "Pass", rather than any test details.
        /// </summary>
        public override string ToString()
        {
            return result.Result.ToString();
        }
    }
}
