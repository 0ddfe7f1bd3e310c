/*
 * Raises error, prompt and notification requests to subscribers on the WPF application dispatcher.
 * Each Trigger method wraps its payload in an args object and hands it to the matching On method.
 * That method calls the subscribers one at a time and stops calling further ones once a subscriber
 * marks the args handled.
 */
using System;
using System.Windows;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting
{
    public class GenericUserInteractionService : IUserInteractionService
    {
        public event Action<ErrorReportingArgs> ErrorRequest;

        public event Action<PromptReportingArgs> PromptRequest;

        public event Action<NotificationReportingArgs> NotifyRequest;

        public void TriggerNotificationRequest(Notification notification)
        {
            OnNotificationRequest(new NotificationReportingArgs(notification));
        }

        public void TriggerErrorRequest(Error error)
        {
            OnErrorRequest(new ErrorReportingArgs(error));
        }

        public void TriggerPromptRequest(Prompt prompt)
        {
            OnPromptRequest(new PromptReportingArgs(prompt));
        }

        /// <summary>
        /// Handlers are invoked individually rather than through the multicast delegate so that
        /// Handled can be checked between them. Each Dispatcher.Invoke is synchronous, so a handler
        /// that sets Handled takes effect before the next check. Calls go through reflection, so a
        /// handler's exception arrives wrapped in a TargetInvocationException, and
        /// Application.Current must exist.
        /// </summary>
        protected virtual void OnErrorRequest(ErrorReportingArgs args)
        {
            if (ErrorRequest != null)
            {
                var invocationList = ErrorRequest.GetInvocationList();
                for (int i = 0; i < invocationList.Length; i++)
                {
                    Delegate handler = invocationList[i];
                    if (!args.Handled)
                    {
                        Application.Current.Dispatcher.Invoke(() => handler.Method.Invoke(handler.Target, new object[] { args }));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same per-handler, handled-aware dispatch as OnErrorRequest, applied to prompts.
        /// </summary>
        protected virtual void OnPromptRequest(PromptReportingArgs args)
        {
            if (PromptRequest != null)
            {
                var invocationList = PromptRequest.GetInvocationList();
                for (int i = 0; i < invocationList.Length; i++)
                {
                    Delegate handler = invocationList[i];
                    if (!args.Handled)
                    {
                        Application.Current.Dispatcher.Invoke(() => handler.Method.Invoke(handler.Target, new object[] { args }));
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same dispatch again for notifications, raised through NotifyRequest.
        /// </summary>
        protected virtual void OnNotificationRequest(NotificationReportingArgs args)
        {
            if (NotifyRequest != null)
            {
                var invocationList = NotifyRequest.GetInvocationList();
                for (int i = 0; i < invocationList.Length; i++)
                {
                    Delegate handler = invocationList[i];
                    if (!args.Handled)
                    {
                        Application.Current.Dispatcher.Invoke(() => handler.Method.Invoke(handler.Target, new object[] { args }));
                    }
                }
            }
        }
    }
}
