/*
 * A WPF user control whose hyperlink clicks pass the link's target address to Process.Start, so it
 * opens outside the control.
 */
using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
	/// <summary>
	/// Interaction logic for UpgradeConfigWarning.xaml
	/// </summary>
	public partial class UpgradeConfigWarning : UserControl
	{

        public UpgradeConfigWarning()
		{
			InitializeComponent();
		}

        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            System.Windows.Documents.Hyperlink hyperLink = (System.Windows.Documents.Hyperlink)sender;
            string navigateUri = hyperLink.NavigateUri.ToString();
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(navigateUri));
            // Marking the event handled stops it from bubbling further, so WPF does not also try
            // its own navigation.
            e.Handled = true;
        }
    }
}
