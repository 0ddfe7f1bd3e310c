using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The prompt of the element explorer before it changes an element that tests use: it names the element and lists
    /// the tests (their paths in the project) that keep it, and asks Yes (load those tests and go on) or No.
    /// </summary>
    public class RelatedTestsList : UserControl, IModalUIContent
    {
        public RelatedTestsList(string elementName, List<string> tests)
        {
            var panel = new DockPanel { Margin = new Thickness(10) };
            var question = new TextBlock
            {
                Text = string.Format("The element '{0}' is used by the tests below. They will be loaded and updated. Continue?", elementName),
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 8)
            };
            DockPanel.SetDock(question, Dock.Top);
            panel.Children.Add(question);
            panel.Children.Add(new ListBox { ItemsSource = tests, MinHeight = 100, MaxHeight = 300 });
            Content = panel;
            Width = 450;
        }

        public string Title
        {
            get { return "Related Tests"; }
        }

        public bool CanResize
        {
            get { return false; }
        }

        public System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new[] { System.Windows.Forms.DialogResult.Yes, System.Windows.Forms.DialogResult.No };
        }

        public string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            return string.Empty;
        }

        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            return false;
        }

        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
        }

        public event ButtonStateChangedEventHandler ButtonStateChanged;

        public void InitializeButtonStates()
        {
        }
    }
}
