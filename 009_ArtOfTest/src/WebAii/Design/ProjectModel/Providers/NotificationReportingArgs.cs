/*
 * Wraps a reporting Notification for handlers, exposing its message read-only and a Handled flag
 * that handlers may set.
 */
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class NotificationReportingArgs
    {
        private readonly Notification _notification;

        public string Message
        {
            get { return _notification.Message; }
        }
        public bool Handled
        {
            get;
            set;
        }

        public NotificationReportingArgs(Notification notification)
        {
            _notification = notification;
        }
    }
}
