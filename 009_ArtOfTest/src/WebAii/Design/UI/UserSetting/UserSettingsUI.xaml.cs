/*
 * Builds and drives a per-project settings panel that reads and writes
 * Orchestrator.Current.Project.UserSettings. The flow is: choose a project, then rebind the
 * highlight colour, URL history and element-identification scheme for it. In the identification
 * part, a scheme selects a tag drop-down, the tag fills the descriptor list, and a slider reorders
 * that list. Checkbox and button handlers write straight into the current project's settings or
 * into the _currentScheme field, so nothing needs a separate save step. Bind builds one checkbox
 * row per translator group, and each checkbox toggles its group's Enabled flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace ArtOfTest.WebAii.Design.UI.UserSetting
{
    /// <summary>
    /// Interaction logic for UserSettingsUI.xaml
    /// </summary>
    internal partial class UserSettingsUI : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// One brush shared by all three transparency handlers, so changing its colour or opacity
        /// repaints elementStackPanel without reassigning Background.
        /// </summary>
        SolidColorBrush _solidBrush = new SolidColorBrush();
        /// <summary>
        /// The scheme every identification handler edits; it is set only by SelectScheme, so those
        /// handlers assume it has already been loaded.
        /// </summary>
        ArtOfTest.WebAii.Design.Translation.IdentificationOptionsScheme _currentScheme;
        /// <summary>
        /// Set when the list box moves the slider, so listSlider_ValueChanged can tell a selection
        /// sync from a user drag and skip the reorder once.
        /// </summary>
        bool listSelect;

        public UserSettingsUI()
        {
            InitializeComponent();
            // Projects load first because setting the combo's SelectedIndex can raise
            // cboProjects_SelectionChanged, which switches the selected project before the
            // DataContext below is taken from it.
            LoadProjects();
            this.DataContext = Orchestrator.Current.Project.UserSettings;
            PopulateUrl();
            LoadElementIdentification();
            
            chkVerboseMode.IsChecked = Orchestrator.Current.VerboseMode;
            // A missing registry key makes OpenSubKey return null, so GetValue throws; the empty
            // catch swallows this and any other failure, leaving the labels as they are.
            try
            {
                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ArtOfTest");
                object obj = key.GetValue("ActivationKey");
                object objversion = key.GetValue("DesignVersion");
                if (obj != null)
                {
                    lblActivationKey.Content = obj.ToString();
                }
                else
                {
                    lblActivationKey.Content = "Trial Version";
                }
                if (objversion != null)
                {
                    versionlabel.Content = objversion.ToString();
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Adds one item per project, showing the project's Name and keeping its key in Tag. It
        /// preselects the project whose key equals the current test's project name, or index 0 when
        /// no test is open or nothing matches.
        /// </summary>
        void LoadProjects()
        {
            int selectIndex = 0;
            foreach (var project in Orchestrator.Current.Projects)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = project.Value.Name;
                item.Tag = project.Key;
                int index = cboProjects.Items.Add(item);
                if (Orchestrator.Current != null && Orchestrator.Current.CurrentTest != null && project.Key == Orchestrator.Current.CurrentTest.Project.Name)
                {
                    selectIndex = index;
                }

            }
            cboProjects.SelectedIndex = selectIndex;

        }

        /// <summary>
        /// Switches the orchestrator to the chosen project, then refreshes every project-dependent
        /// view: the bindings, the colour swatch, the preview outline, the URL list and the
        /// identification scheme.
        /// </summary>
        private void cboProjects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Orchestrator.Current.SelectedProject = ((ComboBoxItem)cboProjects.SelectedItem).Tag.ToString();
            this.DataContext = Orchestrator.Current.Project.UserSettings;
            // The setting stores a packed ARGB int. It is split through System.Drawing.Color into
            // A, R, G and B bytes to build the WPF colour, so alpha is carried over as well.
            System.Drawing.Color highlightColor = System.Drawing.Color.FromArgb(Orchestrator.Current.Project.UserSettings.HighlightBorderColor);
            rectangle1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(highlightColor.A, highlightColor.R, highlightColor.G, highlightColor.B));
            _elementRectangle.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(highlightColor.A, highlightColor.R, highlightColor.G, highlightColor.B));
            PopulateUrl();
            LoadElementIdentification();
        }

        /// <summary>
        /// Opens a WinForms colour dialog. Only on OK does it store the colour as an ARGB int and
        /// repaint the swatch and preview outline from that stored value.
        /// </summary>
        private void rectangle1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.ColorDialog colorPicker = new System.Windows.Forms.ColorDialog();
            colorPicker.SolidColorOnly = true;
            System.Windows.Forms.DialogResult result = colorPicker.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Orchestrator.Current.Project.UserSettings.HighlightBorderColor = colorPicker.Color.ToArgb();
                System.Drawing.Color highlightColor = System.Drawing.Color.FromArgb(Orchestrator.Current.Project.UserSettings.HighlightBorderColor);
                rectangle1.Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(highlightColor.A, highlightColor.R, highlightColor.G, highlightColor.B));
                _elementRectangle.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(highlightColor.A, highlightColor.R, highlightColor.G, highlightColor.B));
            }
        }

        /// <summary>
        /// On hover, the preview panel is painted black at the opacity currently on the slider.
        /// </summary>
        private void backgroundTransparencyStack_MouseEnter(object sender, MouseEventArgs e)
        {
            _solidBrush.Color = System.Windows.Media.Color.FromRgb(System.Drawing.Color.Black.R, System.Drawing.Color.Black.G, System.Drawing.Color.Black.B);
            _solidBrush.Opacity = backgroundOpacitySlider.Value;
            elementStackPanel.Background = _solidBrush;
        }

        private void backgroundTransparencyStack_MouseLeave(object sender, MouseEventArgs e)
        {
            // Only the colour changes, so the opacity set by the slider stays on the brush.
            _solidBrush.Color = System.Windows.Media.Color.FromRgb(System.Drawing.Color.White.R, System.Drawing.Color.White.G, System.Drawing.Color.White.B);
        }

        private void backgroundOpacitySlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _solidBrush.Opacity = backgroundOpacitySlider.Value;
        }

        /// <summary>
        /// Rebuilds the translator list as one bordered row per group, holding an icon, a checkbox
        /// and a "Name (Version:x)" label. When the panel's child collection has capacity, the
        /// existing rows are removed and every group is reset to Enabled first, so a rebind starts
        /// with all groups checked.
        /// </summary>
        public void Bind(List<Extensibility.TranslatorGroup> groups)
        {
            if (xTranslatorGroups.Children.Capacity > 0)
            {
                xTranslatorGroups.Children.Clear();
                foreach (var group in groups)
                {
                    group.Enabled = true;
                }
            }

            foreach (var group in groups)
            {
                StackPanel sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                Image image = new Image();
                image.Width = 16;
                image.Height = 16;
                image.Source = NativeMethods.GetBitmapSourceFromBitmap((System.Drawing.Bitmap)group.IdentifyIcon, true);
                image.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                image.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                image.Margin = new Thickness(0, 0, 10, 0);
                // Nearest-neighbour scaling keeps the 16x16 icon sharp and avoids blurring.
                RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.NearestNeighbor);
                sp.Children.Add(image);
                CheckBox check = new CheckBox();
                check.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                check.IsChecked = group.Enabled;
                check.Margin = new Thickness(0, 0, 10, 0);
                // The checkbox keeps its group in Tag, so check_Click can find it without any
                // lookup.
                check.Tag = group;
                // The HTML group's checkbox is disabled and gets no Click handler, so this UI
                // cannot switch it off.
                if (group is IntrinsicTranslators.HtmlTranslatorGroup)
                    check.IsEnabled = false;
                else
                    check.Click += new RoutedEventHandler(check_Click);
                sp.Children.Add(check);

                System.Windows.Controls.Label lbl = new System.Windows.Controls.Label();
                lbl.Content = string.Format("{0} (Version:{1})", group.Name, group.Version);
                lbl.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                sp.Children.Add(lbl);

                Border b = new Border();
                b.Padding = new System.Windows.Thickness(10);
                b.BorderBrush = Brushes.WhiteSmoke;
                b.BorderThickness = new System.Windows.Thickness(1);
                b.Margin = new System.Windows.Thickness(5);
                b.CornerRadius = new System.Windows.CornerRadius(2);
                b.Child = sp;

                xTranslatorGroups.Children.Add(b);
            }
        }

        void check_Click(object sender, RoutedEventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            var tg = (Extensibility.TranslatorGroup)cb.Tag;
            tg.Enabled = cb.IsChecked.Value;
        }

        private void imageScalingSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The value is rounded to a whole percentage, so 74.6 becomes 75. It is shown and
            // stored as an int.
            int value = (int)Math.Round(e.NewValue, 0);
            lblimageScalingValue.Content = value;
            Orchestrator.Current.Project.UserSettings.ImageScalePercentage = value;
        }

        private void btnClearUrlHistory_Click(object sender, RoutedEventArgs e)
        {
            // History is cleared in the settings, the recording surface's navigation bar and the
            // local combo, so none of them keeps any entries.
            Orchestrator.Current.Project.UserSettings.UrlHistory.Clear();
            Orchestrator.Current.RecordingSurface.NavigationBar.ClearUrls();
            this.urlComboBox.Items.Clear();
        }

        /// <summary>
        /// Rebuilds the URL combo from the project's history as strings, in the order the history
        /// holds them.
        /// </summary>
        public void PopulateUrl()
        {
            this.urlComboBox.Items.Clear();
            foreach (Uri url in Orchestrator.Current.Project.UserSettings.UrlHistory)
            {
                this.urlComboBox.Items.Add(url.ToString());
            }
        }

        internal void LoadElementIdentification()
        {
            // Looks up the scheme by the name saved in the settings, so an unknown name fails in
            // the dictionary lookup.
            SelectScheme(Orchestrator.Current.Project.UserSettings.IdentificationOptionSchemes[Orchestrator.Current.Project.UserSettings.SelectedIdentificationScheme]);
        }

        private void schemeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                SelectScheme(Orchestrator.Current.Project.UserSettings.IdentificationOptionSchemes[e.AddedItems[0].ToString()]);
            }
        }

        /// <summary>
        /// SetSchemeInSettings records the scheme's name, then the two checkboxes are synced from
        /// the scheme. Passing an empty string selects the first tag, which loads its descriptors.
        /// </summary>
        private void SelectScheme(ArtOfTest.WebAii.Design.Translation.IdentificationOptionsScheme scheme)
        {
            SetSchemeInSettings(scheme);
            _currentScheme = scheme;
            chkAutoDetectTestRegions.IsChecked = _currentScheme.AutoDetectTestRegions;
            chkUserFileNameOnly.IsChecked = _currentScheme.TryAttributeCombinations;
            PopulateTagDropDown(string.Empty);
        }

        private void SetSchemeInSettings(ArtOfTest.WebAii.Design.Translation.IdentificationOptionsScheme scheme)
        {
            // The name is found by reference equality on the dictionary values. If two entries
            // hold the same scheme object, the last one visited wins.
            foreach (KeyValuePair<string, ArtOfTest.WebAii.Design.Translation.IdentificationOptionsScheme> key in Orchestrator.Current.Project.UserSettings.IdentificationOptionSchemes)
            {
                if (scheme == key.Value)
                {
                    Orchestrator.Current.Project.UserSettings.SelectedIdentificationScheme = key.Key;
                }
            }
        }

        private void PopulateTagDropDown(string tagToSelect)
        {
            tagNameComboBox.Items.Clear();
            foreach (KeyValuePair<string, ArtOfTest.WebAii.Design.Translation.IdentificationDescriptorList> key in _currentScheme.IdentificationsPerTag)
            {
                tagNameComboBox.Items.Add(key.Key);
            }
            // An empty string means "no preference", so the first tag is chosen; otherwise the
            // named tag is selected by value. Either selection raises
            // tagNameComboBox_SelectionChanged, which shows that tag's descriptors.
            if (tagToSelect == string.Empty)
            {
                tagNameComboBox.SelectedIndex = 0;
            }
            else
            {
                tagNameComboBox.SelectedItem = tagToSelect;
            }
        }

        private void SelectTagName(ArtOfTest.WebAii.Design.Translation.IdentificationDescriptorList tagList)
        {
            // Clearing ItemsSource first forces the list box to rebind even when the same list
            // instance is passed again.
            descriptorListBox.ItemsSource = null;
            descriptorListBox.ItemsSource = tagList;
            descriptorListBox.DisplayMemberPath = "AttributeName";
            UpdateSlider(tagList.Count);
        }

        private void tagNameComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ComboBox dropDown = (ComboBox)e.Source;
                SelectTagName(_currentScheme.IdentificationsPerTag[dropDown.SelectedItem.ToString()]);
            }
        }

        /// <summary>
        /// A name that already exists is rejected by exact, case-sensitive comparison with the
        /// listed descriptors' AttributeName. Empty text adds nothing, but the slider is still
        /// refreshed from the tag's list.
        /// </summary>
        private void btnAddAttribute_Click(object sender, RoutedEventArgs e)
        {
            foreach (var descriptor in descriptorListBox.Items.OfType<ArtOfTest.WebAii.Design.Translation.IdentificationDescriptor>())
            {
                if (descriptor.AttributeName == attributeText.Text)
                {
                    Utils.ShowErrorDialog("This attribute already exists.", System.Windows.Forms.MessageBoxButtons.OK);
                    attributeText.Text = string.Empty;
                    return;
                }
            }

            ArtOfTest.WebAii.Design.Translation.IdentificationDescriptor attribute;

            if (string.IsNullOrEmpty(attributeText.Text) == false)
            {
                // User-added attributes are created enabled, as attribute-type descriptors built
                // with false as the second argument.
                attribute = new ArtOfTest.WebAii.Design.Translation.IdentificationDescriptor(ArtOfTest.WebAii.ObjectModel.FindType.Attributes, false);
                attribute.AttributeName = attributeText.Text;
                attribute.Enabled = true;
                _currentScheme.IdentificationsPerTag[tagNameComboBox.SelectedItem.ToString()].Add(attribute);
                attributeText.Text = string.Empty;
            }
            UpdateSlider(_currentScheme.IdentificationsPerTag[tagNameComboBox.SelectedItem.ToString()].Count);
        }

        private void btnDeleteAttribute_Click(object sender, RoutedEventArgs e)
        {
            if (descriptorListBox.SelectedIndex != -1)
            {
                // Locked descriptors are left in place; the delete button does nothing for them.
                if (_currentScheme.IdentificationsPerTag[tagNameComboBox.SelectedItem.ToString()][descriptorListBox.SelectedIndex].IsLocked == false)
                {
                    _currentScheme.IdentificationsPerTag[tagNameComboBox.SelectedItem.ToString()].RemoveAt(descriptorListBox.SelectedIndex);
                    UpdateSlider(descriptorListBox.Items.Count);
                }
            }
        }

        /// <summary>
        /// The ticks and the maximum follow list positions. For a count of 4 the ticks are 1, 2 and
        /// 3 and the maximum is 3. A count of 0 or 1 gives a maximum of 0 and no ticks.
        /// </summary>
        private void UpdateSlider(int count)
        {
            listSlider.Ticks = ToDoubleCollection(count);
            listSlider.TickFrequency = 1;
            listSlider.Maximum = Math.Max(0, count - 1);
        }

        private void listSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // A user drag moves the selected descriptor to the slider's index and keeps it
            // selected. For example, with item 0 selected and the slider moved to 2, the item
            // moves to position 2. The flag is then cleared, so it only suppresses a single
            // change.
            if (listSelect == false && descriptorListBox.SelectedItem != null)
            {
                _currentScheme.IdentificationsPerTag[tagNameComboBox.SelectedItem.ToString()].Move(descriptorListBox.SelectedIndex, Convert.ToInt32(e.NewValue));
                descriptorListBox.SelectedIndex = Convert.ToInt32(e.NewValue);
            }
            listSelect = false;
        }

        private DoubleCollection ToDoubleCollection(int count)
        {
            // The loop starts at 1, so position 0 gets no tick of its own.
            DoubleCollection doubleCollection = new DoubleCollection(count);
            for (int i = 1; i < count; i++)
                doubleCollection.Add(Convert.ToDouble(i));
            return doubleCollection;
        }

        private void descriptorListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The flag is set before the slider is moved, so the ValueChanged event this raises
            // syncs the slider without reordering the list.
            listSelect = true;
            listSlider.Value = descriptorListBox.SelectedIndex;
        }

        private void btnAddTag_Click(object sender, RoutedEventArgs e)
        {
            // A new tag starts from the default descriptor list. It is shown at once, and then the
            // drop-down is rebuilt with the new tag selected.
            if (string.IsNullOrEmpty(addTagTextBox.Text) == false && tagNameComboBox.Items.Contains(addTagTextBox.Text) == false)
            {
                ArtOfTest.WebAii.Design.Translation.IdentificationDescriptorList newList = ArtOfTest.WebAii.Design.IntrinsicTranslators.DefaultFindParamGenerator.CreateDefaultIdentificationDescriptorList();
                _currentScheme.IdentificationsPerTag.Add(addTagTextBox.Text, newList);
                SelectTagName(_currentScheme.IdentificationsPerTag[addTagTextBox.Text]);
                PopulateTagDropDown(addTagTextBox.Text);
                addTagTextBox.Text = string.Empty;
            }
            else
            {
                // Duplicate tag names clear the text box; an empty name only shows a prompt.
                if (string.IsNullOrEmpty(addTagTextBox.Text) == false)
                {
                    Utils.ShowErrorDialog("This tag already exists.", System.Windows.Forms.MessageBoxButtons.OK);
                    addTagTextBox.Text = string.Empty;
                    return;
                }
                Utils.ShowErrorDialog("Please enter a tag name.", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        private void btnDeleteTag_Click(object sender, RoutedEventArgs e)
        {
            // The "All Elements" entry cannot be deleted. After any other tag is removed, the
            // drop-down falls back to its first tag.
            if (tagNameComboBox.SelectedItem.ToString() != "All Elements")
            {
                _currentScheme.IdentificationsPerTag.Remove(tagNameComboBox.SelectedItem.ToString());
                PopulateTagDropDown(string.Empty);
            }
        }

        private void chkAutoDetectTestRegions_Checked(object sender, RoutedEventArgs e)
        {
            _currentScheme.AutoDetectTestRegions = true;
        }

        private void chkAutoDetectTestRegions_Unchecked(object sender, RoutedEventArgs e)
        {
            _currentScheme.AutoDetectTestRegions = false;
        }

        private void chkUserFileNameOnly_Checked(object sender, RoutedEventArgs e)
        {
            _currentScheme.TryAttributeCombinations = true;
        }

        private void chkUserFileNameOnly_Unchecked(object sender, RoutedEventArgs e)
        {
            _currentScheme.TryAttributeCombinations = false;
        }

        private void chkAssertTagname_Checked(object sender, RoutedEventArgs e)
        {
            _currentScheme.AlwaysAssertTagName = true;
        }

        private void chkAssertTagname_Unchecked(object sender, RoutedEventArgs e)
        {
            _currentScheme.AlwaysAssertTagName = false;
        }

        private void chkVerboseMode_Checked(object sender, RoutedEventArgs e)
        {
            // The orchestrator's verbose flag is taken from the checkbox's current state.
            Orchestrator.Current.VerboseMode = chkVerboseMode.IsChecked.Value;
        }
    }
}
