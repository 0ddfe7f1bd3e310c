using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.BugTracking
{
    /// <summary>
    /// The bug trackers' part in a run: the bug tracking execution extension submits a failed test
    /// through it.
    /// </summary>
    public partial class BugTrackersFactory
    {
        /// <summary>
        /// Submits the failure of a run to every tracker marked for it that is configured, without asking
        /// anything: the title is the title mask with the step's description ({0}) and the test's name ({1})
        /// (without a mask, "step - test"), the description the description mask with the failure's text ({0})
        /// (without a mask, the text); with addAttachment the page's image and DOM kept with the failure go
        /// along as files. Gives one message a tracker: the bug it made, or why it made none.
        /// </summary>
        public IList<string> SubmitBugSilent(TestResult testResult, ExecutionException exception, AutomationStep step,
            string titleMask, string descriptionMask, bool addAttachment)
        {
            List<string> messages = new List<string>();
            string stepDescription = step != null && step.AutoStep != null ? step.AutoStep.CustomOrFriendlyDescription : string.Empty;
            string failure = exception != null ? exception.Message : testResult.Message;

            foreach (BugTrackerWrapper wrapper in providerCollection.Where(w => w.ShouldSubmit))
            {
                IBugTracker tracker = wrapper.Provider;
                if (!tracker.IsConfigured)
                {
                    messages.Add(string.Format("Bug tracker '{0}' is not configured; no bug was submitted.", tracker.Name));
                    continue;
                }

                try
                {
                    Bug bug = new Bug();
                    bug.Title = string.IsNullOrEmpty(titleMask)
                        ? string.Format("{0} - {1}", stepDescription, testResult.TestName)
                        : string.Format(titleMask, stepDescription, testResult.TestName);
                    bug.Description = string.IsNullOrEmpty(descriptionMask) ? failure : string.Format(descriptionMask, failure);
                    bug.CreatedDate = DateTime.Now;
                    if (addAttachment && exception != null)
                    {
                        AddHostStateAttachments(bug, exception.HostState as AutomationHostState);
                    }

                    string id = tracker.SubmitBug(bug);
                    messages.Add(string.IsNullOrEmpty(id)
                        ? string.Format("Bug tracker '{0}' did not submit the bug: {1}", tracker.Name, tracker.ErrorMessage)
                        : string.Format("Bug '{0}' submitted to '{1}'.", id, tracker.Name));
                }
                catch (Exception ex)
                {
                    messages.Add(string.Format("Submitting the bug to '{0}' failed: {1}", tracker.Name, ex.Message));
                }
            }

            return messages;
        }

        private static void AddHostStateAttachments(Bug bug, AutomationHostState state)
        {
            if (state == null)
            {
                return;
            }

            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (state.Image != null)
            {
                string imagePath = Path.Combine(folder, "Failure.png");
                state.Image.Save(imagePath, System.Drawing.Imaging.ImageFormat.Png);
                bug.Attachments.Add(new BugAttachment(imagePath));
            }
            if (!string.IsNullOrEmpty(state.Dom))
            {
                string domPath = Path.Combine(folder, "Failure.html");
                File.WriteAllText(domPath, state.Dom);
                bug.Attachments.Add(new BugAttachment(domPath));
            }
        }
    }
}
