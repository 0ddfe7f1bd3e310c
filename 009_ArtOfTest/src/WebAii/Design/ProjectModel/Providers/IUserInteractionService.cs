using System;
using Telerik.TestStudio.Interfaces;
using Autofac;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    /// <summary>
    /// Stages of a project upgrade request and its outcome.
    /// </summary>
    public enum ProjectUpgradeStates
    {
        RequestUpgrade,
        UpgradeSuccesful,
        UgradeFailed
    }

    /// <summary>
    /// Answers a user can give to a prompt.
    /// </summary>
    public enum InteractionOptions
    {
        Yes, No, Cancel
    }

    /// <summary>
    /// This interfce will help facilitate error messaging and reporting.
    /// </summary>
    public interface IUserInteractionService
    {
        /// <summary>
        /// Raised whenever an error needs to be reported to the hosting environment
        /// </summary>
        event Action<ErrorReportingArgs> ErrorRequest;
        
        /// <summary>
        /// Raised whenever a prompt request is made
        /// </summary>
        event Action<PromptReportingArgs> PromptRequest;

        /// <summary>
        /// Raised whenever a notification needs to be shown to the host.
        /// </summary>
        event Action<NotificationReportingArgs> NotifyRequest;

        /// <summary>
        /// Raises the ErrorRequest event
        /// </summary>
        /// <param name="error">The error to report</param>
        void TriggerErrorRequest(Error error);

        /// <summary>
        /// Raises the PromptRequest event
        /// </summary>
        /// <param name="prompt">The prompt to report</param>
        void TriggerPromptRequest(Prompt prompt);

        /// <summary>
        /// Raises the NotifyRequest event.
        /// </summary>
        void TriggerNotificationRequest(Notification notification);
    }
}
