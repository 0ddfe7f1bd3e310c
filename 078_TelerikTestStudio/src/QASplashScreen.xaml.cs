/*
 * Builds the splash window from its XAML and shows a fixed version string in its VersionNumber
 * text.
 */
using System;
using System.Windows;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for QASplashScreen.xaml
    /// </summary>
    public partial class QASplashScreen : Window
    {
        public QASplashScreen()
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates the VersionNumber element from the
            // XAML.
            this.VersionNumber.Text = string.Format("Version {0}", "2011.1.502.0");
        }
    }
}
