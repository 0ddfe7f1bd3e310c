namespace ArtOfTest.Common.Surface
{
    using System.Windows.Controls;
    using ArtOfTest.Common.Surface;

    public partial class LoadingAnimation : UserControl
    {
        /// <summary>
        /// Initializes a new <see cref="LoadingAnimation"/> instance
        /// </summary>
        public LoadingAnimation()
        {
            // Builds the XAML tree and assigns LoadingText and the blocks, so it must run before
            // SetLoadTest or anything else touches those fields.
            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the load test text.
        /// </summary>
        /// <param name="text">The text.</param>
        public void SetLoadTest(string text)
        {
            LoadingText.Text = "Loading...";
        }
    }
}
