using System.Windows;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for TestDetailsOverview.xaml
    /// </summary>
    public partial class TestDetailsOverview : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDetailsOverview"/> class.
        /// </summary>
        public TestDetailsOverview()
        {
            // Loads the XAML layout. This overview has no code-behind handlers, so all behaviour
            // comes from its markup.
            InitializeComponent();
        }
    }

}
