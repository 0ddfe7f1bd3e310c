namespace ArtOfTest.WebAii.Design.UI
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TestDetailsView.xaml
    /// </summary>
    public partial class TestDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TestDetailsView"/> class.
        /// </summary>
        public TestDetailsView()
        {
            // Loads the XAML layout. This view has no code-behind handlers of its own.
            this.InitializeComponent();
        }
    }
}
