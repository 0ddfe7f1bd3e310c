using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Extensibility;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The publishing arguments of a command-line run, as the runner program passes them by name:
    /// the build server's (server, buildId, project, platform, flavor) and the scheduling
    /// server's (schedule, notification, mails).
    /// </summary>
    public class TfsPublishArgs
    {
        private Dictionary<string, string> args = new Dictionary<string, string>();

        /// <summary>
        /// Takes the publishing arguments given on the command line; names it does not know stay
        /// with the others and are not read.
        /// </summary>
        public void Load(Dictionary<string, string> publishArgs)
        {
            args = new Dictionary<string, string>(publishArgs);
        }

        /// <summary>
        /// Publishing was asked for: a server is named.
        /// </summary>
        public bool IsValid
        {
            get
            {
                string server;
                return args.TryGetValue(PublishManager.SERVER, out server) && !string.IsNullOrEmpty(server);
            }
        }

        /// <summary>
        /// Publishing to the scheduling server was asked for: "schedule" is true.
        /// </summary>
        public bool IsScheduled
        {
            get
            {
                string schedule;
                bool scheduled;
                return args.TryGetValue("schedule", out schedule) && bool.TryParse(schedule, out scheduled) && scheduled;
            }
        }

        /// <summary>
        /// Whom the scheduling server mails about the run, and when: the notify option's number
        /// (1 OnCompleteOrFailure, 2 OnExecutionFailure, 3 OnTestFailure; none or not a number
        /// NeverNotify) and the comma-delimited mails.
        /// </summary>
        public NotificationSettings BuildNotification()
        {
            string notification;
            string mails;
            int notify;
            args.TryGetValue("notification", out notification);
            args.TryGetValue("mails", out mails);
            return new NotificationSettings
            {
                Notify = int.TryParse(notification, out notify) ? (NotifyCondition)notify : NotifyCondition.NeverNotify,
                EmailsList = string.IsNullOrEmpty(mails) ? new string[0] : mails.Split(',')
            };
        }

        /// <summary>
        /// The five values the publish manager needs; a missing one throws KeyNotFoundException.
        /// </summary>
        public Dictionary<string, string> BuildArgs()
        {
            Dictionary<string, string> publishInfo = new Dictionary<string, string>();
            foreach (string key in new[] { PublishManager.SERVER, PublishManager.BUILD_ID, PublishManager.PROJECT,
                                            PublishManager.PLATFORM, PublishManager.FLAVOR })
            {
                publishInfo.Add(key, args[key]);
            }
            return publishInfo;
        }
    }
}
