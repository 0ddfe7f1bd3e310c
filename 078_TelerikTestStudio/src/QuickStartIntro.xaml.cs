/*
 * Shows a quick-start introduction window, whose content comes from its XAML, and lets the user
 * dismiss it through Close_Click.
 */
using System.Windows.Controls;
using System.Windows;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for QuickStartIntro.xaml
    /// </summary>
    public partial class QuickStartIntro : Window
    {
        public QuickStartIntro()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes only this window.
        /// </summary>
        private void Close_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
