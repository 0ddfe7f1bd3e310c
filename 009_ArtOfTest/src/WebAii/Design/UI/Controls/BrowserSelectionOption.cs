using ArtOfTest.WebAii.Core;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.Controls
{
    /// <summary>
    /// A browser the user can choose in the browser selection dialog (BrowserSelectionModel.Browsers) or on the
    /// settings window's browsers page (BrowsersViewModel.BrowserOptions): a browser type, or a plain choice such as
    /// "Ask me every time" named by its text. The page keeps the persisted option it stands for in Tag.
    /// </summary>
    public class BrowserSelectionOption : ViewModelBase
    {
        private bool isEnabled = true;
        private bool isDefault;

        public BrowserSelectionOption(BrowserType browserType)
            : this(GetBrowserName(browserType))
        {
            BrowserType = browserType;
        }

        public BrowserSelectionOption(string text)
        {
            Text = text;
        }

        public BrowserType BrowserType { get; private set; }

        /// <summary>
        /// The name shown for the option.
        /// </summary>
        public string Text { get; private set; }

        public object Tag { get; set; }

        /// <summary>
        /// A browser that is not installed is listed but cannot be chosen.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// True for the browser the operating system opens by default.
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                isDefault = value;
                OnPropertyChanged(nameof(IsDefault));
            }
        }

        public override string ToString()
        {
            return Text;
        }

        private static string GetBrowserName(BrowserType browserType)
        {
            switch (browserType)
            {
                case BrowserType.InternetExplorer: return "Internet Explorer";
                case BrowserType.FireFox: return "Firefox";
                case BrowserType.MicrosoftEdge: return "Microsoft Edge";
                case BrowserType.EdgeChromium: return "Microsoft Edge (Chromium)";
                default: return browserType.ToString();
            }
        }
    }
}
