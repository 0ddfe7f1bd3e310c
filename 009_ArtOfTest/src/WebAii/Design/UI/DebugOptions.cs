using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design.UI;
using DialogResult = System.Windows.Forms.DialogResult;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The test explorer's debugger options prompt: whether a debug run stops at the break points and the quick run's
    /// element wait and client ready timeouts (milliseconds). It edits the given options and settings as they change
    /// (the caller gives copies and keeps them on OK, the default buttons being Cancel and OK); a timeout that is not a
    /// whole number leaves the setting as it was.
    /// </summary>
    public class DebugOptions : UserControl, IModalUIContent
    {
        public DebugOptions(DebuggerOptions options, ArtOfTest.WebAii.Core.Settings settings)
        {
            CheckBox enabled = new CheckBox { Content = "Enable the debugger", IsChecked = options.IsEnabled, Margin = new Thickness(0, 0, 0, 8) };
            enabled.Click += delegate { options.IsEnabled = enabled.IsChecked == true; };

            StackPanel panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(enabled);
            AddTimeout(panel, "Element wait timeout (ms)", settings.ElementWaitTimeout, value => settings.ElementWaitTimeout = value);
            AddTimeout(panel, "Client ready timeout (ms)", settings.ClientReadyTimeout, value => settings.ClientReadyTimeout = value);
            Content = panel;
        }

        private static void AddTimeout(Panel panel, string label, int value, System.Action<int> set)
        {
            TextBox box = new TextBox { Text = value.ToString(), Margin = new Thickness(0, 2, 0, 8) };
            box.TextChanged += delegate
            {
                int timeout;
                if (int.TryParse(box.Text, out timeout))
                {
                    set(timeout);
                }
            };
            panel.Children.Add(new TextBlock { Text = label });
            panel.Children.Add(box);
        }

        #region IModalUIContent Members

        public bool OnPrePrompt(DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(DialogResult prompt, bool closeCancelled)
        {
        }

        public string Title
        {
            get { return "Debugger Options"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public DialogResult[] GetButtons()
        {
            return null;
        }

        public string OverrideButtonText(DialogResult button)
        {
            return string.Empty;
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }

        #endregion
    }
}
