/*
 * Wraps a reporting Error for handlers, exposing its message read-only and a Handled flag that
 * handlers may set.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class ErrorReportingArgs
    {
        private readonly Error _error;

        public string Message
        {
            get { return _error.Message; }
        }
        public bool Handled
        {
            get;
            set;
        }

        public ErrorReportingArgs(Error error)
        {
            _error = error;
        }
    }
}
