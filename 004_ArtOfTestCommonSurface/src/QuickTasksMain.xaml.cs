/*
 * Shows a quick-task screen that lists the app's verification, wait and extraction tasks and
 * records the one the user picks. LoadQuickTaskUI rebuilds the list from the app's three
 * collections, giving each row an icon and a text made of a category prefix plus the task text. A
 * double click, or Execute from the wizard host, finds each selected row's task again by comparing
 * that text. It sets the matching descriptor role, hands the descriptor to the translation manager
 * for recording, then exits the menu. RequestedSize sizes the screen from the widest measured row.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.TypeProviders;
using ArtOfTest.Common.Design;

namespace ArtOfTest.Common.Surface
{
    internal partial class QuickTasksMain : UserControl, IWizzardScreen
    {
        QuickTasksApp _app;

        /// <summary>
        /// With this constructor _app stays null, so members that read the app need the overload
        /// that takes it.
        /// </summary>
        public QuickTasksMain()
        {
            InitializeComponent();
        }

        public QuickTasksMain(QuickTasksApp app)
        {
            this.InitializeComponent();
            _app = app;
        }

        public void LoadQuickTaskUI()
        {
            // Clearing first lets this run again without duplicating rows; the rows appear in the
            // order verifications, waits, extractions.
            QuickTasksList.Items.Clear();
            foreach (QuickTaskMenuItem i in _app.CurrentVerifications)
            {
                QuickTasksList.Items.Add(CreateListBoxItem(i, "Verify - "));
            }
            foreach (QuickTaskMenuItem i in _app.CurrentSyncs)
            {
                QuickTasksList.Items.Add(CreateListBoxItem(i, "Wait - "));
            }
            foreach (QuickTaskMenuItem i in _app.CurrentExtractions)
            {
                QuickTasksList.Items.Add(CreateListBoxItem(i, "Extract - "));
            }
        }

        /// <summary>
        /// The TextBlock is always the second child of the StackPanel, after the image, and the
        /// double-click handler reads it at that index.
        /// </summary>
        private ListBoxItem CreateListBoxItem(QuickTaskMenuItem item, String prefix)
        {
            ListBoxItem lbi = new ListBoxItem();
            lbi.Style = (Style)this.FindResource("GenericItem");
            lbi.FontWeight = FontWeights.Bold;
            lbi.FontSize = 13.333; // 10 pt font (for 96 dpi)
            lbi.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF494949"));
            lbi.MouseDoubleClick += new MouseButtonEventHandler(lbi_MouseDoubleClick);
            StackPanel sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;

            Image img = new Image();
            img.Height = 16;
            img.Width = 16;
            // The icon is chosen from the prefix text, so any prefix that starts with neither
            // Verify nor Wait gets the extraction icon.
            if (prefix.StartsWith("Verify"))
            {
                img.Source = new BitmapImage(
                    new Uri(BaseUriHelper.GetBaseUri(this), "VerifyStep.png"));
            }
            else if (prefix.StartsWith("Wait"))
            {
                img.Source = new BitmapImage(
                    new Uri(BaseUriHelper.GetBaseUri(this), "WaitStep.png"));
            }
            else
            {
                img.Source = new BitmapImage(
                    new Uri(BaseUriHelper.GetBaseUri(this), "ExtractStep.png"));
            }

            sp.Children.Add(img);
            TextBlock txt = new TextBlock();
            txt.Margin = new Thickness(5, 0, 5, 0);
            txt.Text = prefix + item.Text;
            sp.Children.Add(txt);
            lbi.Content = sp;
            // Measuring with unbounded space fills DesiredSize with the row's natural width.
            lbi.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return lbi;
        }

        private void lbi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The row that raised the event is not used; every selected row is processed, which is
            // what lets Execute pass null arguments.
            foreach (ListBoxItem lbi in QuickTasksList.SelectedItems)
            {
                // found is reset for each row, and once a match is recorded the remaining loops
                // break at once, so a row records at most one task. Example: if two verifications
                // share the text Title, the row "Verify - Title" records only the first of them.
                Boolean found = false;
                foreach (QuickTaskMenuItem item in _app.CurrentVerifications)
                {
                    if (found)
                        break;
                    if (((TextBlock)((StackPanel)lbi.Content).Children[1]).Text.Equals("Verify - " + item.Text))
                    {
                        // GetTask is cast to VerificationDescriptor in all three categories; only
                        // the role set on it differs.
                        VerificationDescriptor vd = (VerificationDescriptor)item.Task.GetTask();
                        vd.SetRole(VerificationDescriptorRole.VerifyTrue);
                        _app.Menu.Manager.TranslationManager.InvokeRecordDescriptors(vd);
                        found = true;
                    }
                }

                foreach (QuickTaskMenuItem item in _app.CurrentSyncs)
                {
                    if (found)
                        break;
                    if (((TextBlock)((StackPanel)lbi.Content).Children[1]).Text.Equals("Wait - " + item.Text))
                    {
                        VerificationDescriptor vd = (VerificationDescriptor)item.Task.GetTask();
                        vd.SetRole(VerificationDescriptorRole.Wait);
                        _app.Menu.Manager.TranslationManager.InvokeRecordDescriptors(vd);
                        found = true;
                    }
                }

                foreach (QuickTaskMenuItem item in _app.CurrentExtractions)
                {
                    if (found)
                        break;
                    if (((TextBlock)((StackPanel)lbi.Content).Children[1]).Text.Equals("Extract - " + item.Text))
                    {
                        VerificationDescriptor vd = (VerificationDescriptor)item.Task.GetTask();
                        vd.SetRole(VerificationDescriptorRole.Extract);
                        _app.Menu.Manager.TranslationManager.InvokeRecordDescriptors(vd);
                        found = true;
                    }
                }
            }
            // The menu is exited even when nothing was selected or no row matched.
            _app.Menu.Exit();
        }

        #region IWizzardScreen Members

        public FrameworkElement Screen
        {
            get { return this; }
        }

        public Size RequestedSize
        {
            get
            {
                double width = 0;
                foreach (ListBoxItem lbi in QuickTasksList.Items)
                {
                    lbi.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    Size size = lbi.DesiredSize;
                    if (size.Width > width)
                        width = lbi.DesiredSize.Width;
                }
                // 35 is added to the widest row, the width never goes below 152, and the height is
                // fixed at 220. Example: a widest row of 100 gives 135, which is raised to 152; a
                // widest row of 200 gives 235.
                width += 35;


                double w = width < 152 ? 152 : width;
                return new Size(w, 220);
            }
        }

        public bool ShowExecuteButton
        {
            get { return true; }
        }

        public void Execute()
        {
            // Reuses the double-click path; the handler ignores its arguments and works from the
            // current selection.
            lbi_MouseDoubleClick(null, null);
        }

        public BitmapSource ApplicationIcon
        {
            // Icons come from the owning app, so this needs the constructor that sets _app.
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
