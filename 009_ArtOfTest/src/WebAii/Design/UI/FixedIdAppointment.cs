using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls.ScheduleView;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// An appointment of the results viewer's calendar (declared in no file of the first commit; written from its
    /// callers: the results viewer's selected appointment, the cloud upload that finds a test list from it). Its id is
    /// fixed to what it shows, a run result's id or a scheduled job's id, so that a reload or an update of the
    /// scheduled run finds the same appointment. A run's subject is its name with its local start date and time
    /// (e.g. "Smoke 3/4/2026 10:15 AM": the upload drops the last three words to find the test list); a scheduled
    /// run's subject is its test list's name, and a recurring one carries the job's recurrence.
    /// </summary>
    public class FixedIdAppointment : Appointment
    {
        public FixedIdAppointment(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// The run result's or the scheduled job's id.
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// The run result shown; null for a scheduled run.
        /// </summary>
        internal RunResultNode ResultNode { get; set; }

        /// <summary>
        /// The scheduled job shown; null for a run result.
        /// </summary>
        internal Job Job { get; set; }

        /// <summary>
        /// The appointment of a run result: from its start to its end (a run that has not ended yet lasts a minute, so
        /// that it can be seen), in local time, its summary in the body.
        /// </summary>
        internal static FixedIdAppointment FromResult(RunResultNode node)
        {
            LightRunResult light = node.LightRunResult;
            DateTime start = light.StartTime.ToLocalTime();
            DateTime end = light.EndTime.ToLocalTime();
            var appointment = new FixedIdAppointment(light.Id)
            {
                ResultNode = node,
                Subject = light.Name + ' ' + start.ToShortDateString() + ' ' + start.ToShortTimeString(),
                Start = start,
                End = end > start ? end : start.AddMinutes(1),
                Body = (light.IsPassed ? "Passed" : "Failed") + ", " + light.AllCount + " test(s)"
            };
            return appointment;
        }

        /// <summary>
        /// The appointment of a scheduled job: its test list at the time it runs next (local), recurring as the job's
        /// schedule does.
        /// </summary>
        internal static FixedIdAppointment FromJob(Job job)
        {
            DateTime start = job.Schedule.TimeToRun.ToLocalTime();
            var appointment = new FixedIdAppointment(job.Id)
            {
                Job = job,
                Subject = job.TestList,
                Start = start,
                End = start.AddMinutes(30)
            };
            if (job.Schedule.IsRecurring)
            {
                appointment.RecurrenceRule = new RecurrenceRule(SchedulingRecurrenceViewModel.CreatePatternByRunSchedule(job.Schedule));
            }
            return appointment;
        }

        /// <summary>
        /// The warning shown before the selected results are deleted: each result's name, date and time, one a line.
        /// </summary>
        internal static string BuildDeleteWarningMessage(IEnumerable<RunResultNode> nodes)
        {
            List<string> names = nodes.Where(n => n != null).Select(n => n.FriendlyName).ToList();
            if (names.Count == 0)
            {
                return "No result is selected.";
            }
            return string.Format("Are you sure you want to delete the following {0} result(s)?{1}{1}{2}",
                names.Count, Environment.NewLine, string.Join(Environment.NewLine, names));
        }
    }
}
