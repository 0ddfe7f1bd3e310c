// The project view's TeamPulse window (TeamPulseContainer, declared in no file of the first commit): written from its
// caller, ProjectView's TeamPulse command, which shows it in a modal window. It shows the open project's TeamPulse
// server (the project settings' TeamPulseServerUrl) in a browser, or says that the project names none.
using System;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Shows the open project's TeamPulse server.
    /// </summary>
    public class TeamPulseContainer : UserControl
    {
        public void Initialize(StandaloneHost host)
        {
            string url = host.Orchestrator == null || host.Orchestrator.ActiveSettings == null ? null : host.Orchestrator.ActiveSettings.TeamPulseServerUrl;
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                WebBrowser browser = new WebBrowser();
                browser.Navigate(uri);
                Content = browser;
            }
            else
            {
                Content = new TextBlock { Text = "The project names no TeamPulse server (project settings: TeamPulse server URL).", Margin = new System.Windows.Thickness(10) };
            }
        }
    }
}
