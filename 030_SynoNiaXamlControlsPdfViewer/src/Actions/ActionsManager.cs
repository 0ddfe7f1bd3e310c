/*
 * Dispatches a PDF link action to a handler chosen by its runtime type. URI actions open the
 * address through the operating system shell. Go-to actions move the presenter to a destination. A
 * named destination goes to its own target if it has one; otherwise its nested go-to action is run
 * again through the same handler. Any other action type is ignored.
 */
using System;
using System.Diagnostics;
using Telerik.Windows.Documents.Fixed.Model.Actions;
using Telerik.Windows.Documents.Utilities;

namespace SynoNia.Xaml.Controls.PdfViewer.Actions
{
    internal static class ActionsManager
    {
        static void ExecuteUri(IFixedDocumentPresenter presenter, UriAction uriAction)
        {
            try
            {
                Uri uri = uriAction.Uri;
                // Only absolute http or https addresses get through; a null or relative URI, or
                // any other scheme such as file or mailto, returns without starting anything.
                if (uri == null || !uri.IsAbsoluteUri ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    return;
                }

                // UseShellExecute hands the address to the shell, which opens it with the default
                // handler for the scheme. An exception raised while starting it is caught below,
                // so the click then has no effect.
                Process.Start(new ProcessStartInfo { FileName = uri.ToString(), UseShellExecute = true });
            }
            catch (Exception)
            {
                // Nothing to do for now.
            }
        }

        static void ExecuteGoToAction(IFixedDocumentPresenter presenter, GoToAction action)
        {
            Guard.ThrowExceptionIfNull(presenter, "presenter");
            // A direct destination takes precedence over a named one; if both are null, nothing
            // happens.
            if (action.Destination != null)
            {
                presenter.GoToDestination(action.Destination);
            }
            else if (action.NamedDestination != null)
            {
                if (action.NamedDestination.Destination != null)
                {
                    presenter.GoToDestination(action.NamedDestination.Destination);
                }
                else
                {
                    // The named destination has no explicit target, so its go-to action is
                    // followed recursively, and that action may point to another named
                    // destination.
                    ExecuteGoToAction(presenter, action.NamedDestination.GoToAction);
                }
            }
        }

        internal static void Execute(IFixedDocumentPresenter presenter, Telerik.Windows.Documents.Fixed.Model.Actions.Action action)
        {
            // An action that is neither a UriAction nor a GoToAction falls through both checks and
            // is dropped.
            if (action is UriAction)
            {
                ExecuteUri(presenter, (UriAction)action);
            }
            else if (action is GoToAction)
            {
                ExecuteGoToAction(presenter, (GoToAction)action);
            }
        }
    }
}
