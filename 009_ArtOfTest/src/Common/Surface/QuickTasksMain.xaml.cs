/*
 * A wizard screen that lists quick tasks and records the chosen ones. LoadQuickTaskUI turns the
 * app's verification, sync and extraction items into list rows labelled "Verify - ", "Wait - " or
 * "Extract - ", each with a matching icon. Double-clicking a row, or calling Execute, maps each
 * selected row back to its item by comparing the displayed text. It then sets the descriptor's
 * role, hands the descriptor to the translation manager for recording and exits the menu.
 * RequestedSize measures the rows to size the screen.
 */
namespace ArtOfTest.Common.Surface
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Navigation;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    internal partial class QuickTasksMain : UserControl, IWizzardScreen
    {
        /// <summary>
        /// Only the QuickTasksApp constructor sets this. The parameterless one leaves it null, so
        /// loading, executing and the icon properties need the other constructor.
        /// </summary>
        private QuickTasksApp _app;

        #region Constructors

        public QuickTasksMain()
        {
            InitializeComponent();
        }

        public QuickTasksMain(QuickTasksApp app): this()
        {
            this._app = app;
        }

        #endregion // Constructors

        #region Event Handlers

        /// <summary>
        /// Clearing first makes repeated calls rebuild the list instead of appending duplicates.
        /// Rows follow the same verification, wait, extraction order that the double-click handler
        /// searches.
        /// </summary>
        public void LoadQuickTaskUI()
        {
            this.QuickTasksList.Items.Clear();

            foreach (QuickTaskMenuItem item in this._app.CurrentVerifications)
            {
                this.QuickTasksList.Items.Add(CreateListBoxItem(item, "Verify - "));
            }

            foreach (QuickTaskMenuItem item in this._app.CurrentSyncs)
            {
                this.QuickTasksList.Items.Add(CreateListBoxItem(item, "Wait - "));
            }

            foreach (QuickTaskMenuItem item in this._app.CurrentExtractions)
            {
                this.QuickTasksList.Items.Add(CreateListBoxItem(item, "Extract - "));
            }
        }

        /// <summary>
        /// The row content is a horizontal panel: child 0 is the icon and child 1 is the TextBlock
        /// holding prefix plus item text. The double-click handler reads Children[1] and depends on
        /// this layout.
        /// </summary>
        private ListBoxItem CreateListBoxItem(QuickTaskMenuItem item, String prefix)
        {
            ListBoxItem lbi = new ListBoxItem();
            lbi.Style = (Style)FindResource("GenericItem");
            lbi.FontWeight = System.Windows.FontWeights.Bold;
            lbi.FontSize = 13.333;
            lbi.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF494949"));
            lbi.MouseDoubleClick += new MouseButtonEventHandler(lbi_MouseDoubleClick);

            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;

            Image image = new Image();
            image.Height = 16;
            image.Width = 16;
            // Any prefix that starts with neither "Verify" nor "Wait" gets the extraction icon.
            if (prefix.StartsWith("Verify"))
            {
                // Each image URI is resolved relative to this control's base URI.
                image.Source = new BitmapImage(new Uri(BaseUriHelper.GetBaseUri(this),
                    "VerifyStep.png"));
            }
            else if (prefix.StartsWith("Wait"))
            {
                image.Source = new BitmapImage(new Uri(BaseUriHelper.GetBaseUri(this),
                    "WaitStep.png"));
            }
            else
            {
                image.Source = new BitmapImage(new Uri(BaseUriHelper.GetBaseUri(this),
                    "ExtractStep.png"));
            }
            panel.Children.Add(image);

            TextBlock tb = new TextBlock();
            tb.Margin = new Thickness(5, 0, 5, 0);
            tb.Text = prefix + item.Text;
            panel.Children.Add(tb);
            
            lbi.Content = panel;
            // Measuring with unbounded space makes DesiredSize report the row's natural width.
            lbi.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            return lbi;
        }

        /// <summary>
        /// Sender and event args are never read, so Execute can pass nulls. Every selected row is
        /// handled, not only the clicked one.
        /// </summary>
        private void lbi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            foreach (ListBoxItem lbi in this.QuickTasksList.SelectedItems)
            {
                bool found = false;
                foreach (QuickTaskMenuItem item in this._app.CurrentVerifications)
                {
                    // Once a row has matched, the remaining items and collections are skipped. If
                    // two items share the same text, only the first match is recorded.
                    if (found)
                    {
                        break;
                    }

                    // Matching is by display text, for example "Verify - " + "Title" against the
                    // TextBlock's "Verify - Title".
                    if (((TextBlock)((StackPanel)lbi.Content).Children[1]).Text.Equals("Verify - " + item.Text))
                    {
                        VerificationDescriptor originalVD = (VerificationDescriptor)item.Task.GetTask();
                        // The role follows the collection the item came from: Verification, Wait
                        // or Extraction.
                        originalVD.SetRole(VerificationDescriptorRole.Verification);
                        this._app.Menu.Manager.TranslationManager.InvokeRecordDescriptors(originalVD);

                        found = true;
                    }
                }

                foreach (QuickTaskMenuItem item in this._app.CurrentSyncs)
                {
                    if (found)
                    {
                        break;
                    }

                    if (((TextBlock)((StackPanel)lbi.Content).Children[1]).Text.Equals("Wait - " + item.Text))
                    {
                        VerificationDescriptor originalVD = (VerificationDescriptor)item.Task.GetTask();
                        originalVD.SetRole(VerificationDescriptorRole.Wait);
                        this._app.Menu.Manager.TranslationManager.InvokeRecordDescriptors(originalVD);

                        found = true;
                    }
                }

                foreach (QuickTaskMenuItem item in this._app.CurrentExtractions)
                {
                    if (found)
                    {
                        break;
                    }

                    if (((TextBlock)((StackPanel)lbi.Content).Children[1]).Text.Equals("Extract - " + item.Text))
                    {
                        VerificationDescriptor originalVD = (VerificationDescriptor)item.Task.GetTask();
                        originalVD.SetRole(VerificationDescriptorRole.Extraction);
                        this._app.Menu.Manager.TranslationManager.InvokeRecordDescriptors(originalVD);

                        found = true;
                    }
                }
            }

            // Runs even when nothing was selected or matched, so the menu always closes.
            this._app.Menu.Exit();
        }

        #endregion // Event Handlers

        #region IWizzardScreen Members

        public FrameworkElement Screen
        {
            get { return this; }
        }

        /// <summary>
        /// The width is the widest row plus 35, with a floor of 152; the height is fixed at 220. A
        /// widest row of 200 gives 235, and one of 100 gives 135, which is raised to 152.
        /// </summary>
        public Size RequestedSize
        {
            get
            {
                double width = 0;
                foreach (ListBoxItem lbi in this.QuickTasksList.Items)
                {
                    lbi.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                    Size desiredSize = lbi.DesiredSize;
                    if(desiredSize.Width > width)
                    {
                        width = lbi.DesiredSize.Width;
                    }
                }
                width += 35;
                double minimumWidth = width >= 152 ? width : 152;
                return new Size(minimumWidth, 220);
            }
        }

        public bool ShowExecuteButton
        {
            get
            {
                return true;
            }
        }

        public void Execute()
        {
            // This reuses the double-click path, so the execute button records the current
            // selection and closes the menu.
            lbi_MouseDoubleClick(null, null);
        }

        public BitmapSource ApplicationIcon
        {
            get { return _app.ApplicationIcon; }
        }
        public BitmapSource ApplicationIconRollover
        {
            get { return _app.ApplicationIconRollover; }
        }
        public string ButtonToolTip
        {
            get { return "Add Quick Tasks"; }
        }
        #endregion
    }
}
