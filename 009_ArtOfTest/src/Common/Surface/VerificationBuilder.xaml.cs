/*
 * Lets a user pick one of the loaded elements, then browse, filter and record verifications for
 * it. AddElements fills the element list from a dictionary keyed by list position, and the same
 * dictionary later maps the selected index back to a HighlightInfo. Opening the verifications tab
 * hands that element to the embedded SentenceList, whose VerificationLoaded event rebuilds the
 * category combo; the checkbox icon and the combo then drive the list's visibility methods. The
 * add button persists each checked sentence and records a clone of its descriptor through the
 * recording manager's translation manager. Initialize has to run before the verifications tab
 * opens, because both managers are passed on from there.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Windows.Media.Imaging;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Interaction logic for VerificationBuilder.xaml
    /// </summary>
    internal partial class VerificationBuilder : UserControl
    {
        /// <summary>
        /// Maps list index to element. It is null until AddElements runs, and while it is null the
        /// verifications tab cannot open.
        /// </summary>
        Dictionary<int, HighlightInfo> _elementLookup;
        /// <summary>
        /// True only while SelectElement changes the selection, so the resulting SelectionChanged
        /// does not raise ElementSelectionChange back to the code that asked for it.
        /// </summary>
        bool _selectTriggeredExternally;
        TranslationManager _manager;

        /// <summary>
        /// The sender passed with this event is the element ListBox, not this control.
        /// </summary>
        public event EventHandler<GenericEventArgs<int>> ElementSelectionChange;
        private BitmapImage _chkBoxCheckedState;
        private BitmapImage _chkBoxUnCheckedState;
        /// <summary>
        /// True while sentenceList_VerificationLoaded rebuilds the combo, so setting SelectedIndex
        /// to 0 there does not apply a filter through categories_SelectionChanged.
        /// </summary>
        private bool _isLoadingCategories;
        private IRecordingManager _recordingManger;
        /// <summary>
        /// Tracks which icon chkEnableSentence shows. True means selected-only mode was requested
        /// from the sentence list.
        /// </summary>
        private bool _isChecked;

        public VerificationBuilder()
        {
            InitializeComponent();
            // Both stay disabled until an element is chosen and the verifications tab opens.
            verificationViewContainer.IsEnabled = false;
            btnAddToProject.IsEnabled = false;
            this.Loaded += new RoutedEventHandler(VerificationBuilder_Loaded);

            _chkBoxUnCheckedState = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Common.Design/Resources/icon_checkmark.off.png", UriKind.Relative));
            _chkBoxCheckedState = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Common.Design/Resources/icon_checkmark.on.png", UriKind.Relative));
        }

        public void Initialize(TranslationManager manager, IRecordingManager recordingManager)
        {
            this._manager = manager;
            _recordingManger = recordingManager;
        }

        void VerificationBuilder_Loaded(object sender, RoutedEventArgs e)
        {
            sentenceList.VerificationLoaded += new EventHandler(sentenceList_VerificationLoaded);
        }

        /// <summary>
        /// Rebuilds the combo as "All Categories" followed by the list's categories in sorted
        /// order, then resets the selection to that first entry. The freshly loaded items are left
        /// as shown.
        /// </summary>
        void sentenceList_VerificationLoaded(object sender, EventArgs e)
        {
            _isLoadingCategories = true;
            this.categories.Items.Clear();

            // Add the general all items first
            ComboBoxItem itemAll = new ComboBoxItem();
            itemAll.Content = "All Categories";
            itemAll.Style = (Style)FindResource("ComboBoxItemStyle1");
            this.categories.Items.Add(itemAll);

            this.categories.SelectedIndex = 0;
            // Load the categories list
            sentenceList.Categories.Sort();
            foreach (string category in sentenceList.Categories)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = category;
                item.Style = (Style)FindResource("ComboBoxItemStyle1");
                this.categories.Items.Add(item);
            }
            _isLoadingCategories = false;
        }

        private void LoadedElements_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!_selectTriggeredExternally)
            {
                OnElementSelectionChange(LoadedElements.SelectedIndex);                
            }
        }

        private void availableVerifications_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelectVerificationTab();
        }

        private void ElementsTab_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SelectElementTab();
        }

        /// <summary>
        /// The flag wraps the change so LoadedElements_SelectionChanged stays silent. newIndex must
        /// be a valid index, because Items[newIndex] is read to scroll it into view.
        /// </summary>
        public void SelectElement(int newIndex)
        {
            _selectTriggeredExternally = true;
            LoadedElements.SelectedIndex = newIndex;
            LoadedElements.ScrollIntoView(LoadedElements.Items[newIndex]);
            SelectElementTab();
            _selectTriggeredExternally = false;
        }

        /// <summary>
        /// Each entry's key is used as its insertion index, so an item's list position equals its
        /// key when the keys 0..n-1 arrive in order. SelectVerificationTab relies on this to look
        /// up the element from SelectedIndex. New items are added to any already present, and the
        /// dictionary replaces the previous one.
        /// </summary>
        public void AddElements(Dictionary<int, HighlightInfo> elements)
        {
            _elementLookup = elements;
            foreach (KeyValuePair<int, HighlightInfo> item in _elementLookup)
            {
                ListBoxItem lbItem = new ListBoxItem();
                lbItem.Style = (Style)FindResource("ListBoxItemStyle1");
                lbItem.Content = item.Value.Element.ParsedElement.ToString();
                lbItem.ToolTip = item.Value.Element.ParsedElement.ToString();
                LoadedElements.Items.Insert(item.Key, lbItem);
            }
        }

        /// <summary>
        /// Resets the selected-only toggle to off each time the tab opens, so the toggle state and
        /// the icon start in step. With no element selected, the elements tab stays selected.
        /// </summary>
        private void SelectVerificationTab()
        {
            HighlightInfo info;
            // With nothing selected SelectedIndex is -1, which is never a key, so the tab falls
            // back to the elements tab.
            if (_elementLookup == null || !_elementLookup.TryGetValue(LoadedElements.SelectedIndex, out info))
            {
                SelectElementTab();
                return;
            }
            verificationViewContainer.Opacity = 1;
            btnAddToProject.Opacity = 1;
            verificationViewContainer.IsEnabled = true;
            btnAddToProject.IsEnabled = true;
            this.chkEnableSentence.Source = _chkBoxUnCheckedState;
            _isChecked = false;
            // SentenceList ignores this when the element is the one it already loaded, which keeps
            // that element's check marks.
            sentenceList.Initialize(_manager, info.Element, _recordingManger);
        }

        private void SelectElementTab()
        {
            ElementsTab.IsSelected = true;
            verificationViewContainer.IsEnabled = false;
            btnAddToProject.IsEnabled = false;
            verificationViewContainer.Opacity = 0.5;
            btnAddToProject.Opacity = 0.5;
        }


        protected void OnElementSelectionChange(int newIndex)
        {
            if (ElementSelectionChange != null)
            {
                ElementSelectionChange(LoadedElements, new GenericEventArgs<int>(newIndex));
            }
        } 

        /// <summary>
        /// Toggles selected-only mode. Turning it off shows every item and then applies the combo's
        /// current category again, because ShowAll alone would drop the category filter. Turning it
        /// on only collapses unchecked items and leaves the category filter in place.
        /// </summary>
        private void chkEnableSentence_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isChecked)
            {
                this.chkEnableSentence.Source = this._chkBoxUnCheckedState;
                _isChecked = false;
                sentenceList.ShowAll();
                sentenceList.FilterByCategory(((ComboBoxItem)this.categories.SelectedItem).Content.ToString());
            }
            else
            {
                this.chkEnableSentence.Source = this._chkBoxCheckedState;
                _isChecked = true;
                sentenceList.ShowOnlySelected();
            }
        }

        private void categories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!_isLoadingCategories)
            {
                // The first added item is the new choice. The flag skips this while the combo is
                // being rebuilt.
                sentenceList.FilterByCategory(((ComboBoxItem)e.AddedItems[0]).Content.ToString());
            }
        }

        /// <summary>
        /// Persists each checked sentence into its descriptor, then records a clone of that
        /// descriptor, one descriptor per call. With nothing checked it shows an error and the loop
        /// records nothing.
        /// </summary>
        private void btnAddToProject_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            List<Sentence> sentences = sentenceList.GetSelectedSentences();
            if (sentences.Count == 0)
            {
                MessageBoxes.ShowErrorDialog("Please put a check in the check box next to the verifications you want to add to the project.");
            }

            foreach (Sentence sentence in sentences)
            {
                sentence.PersistToDescriptor();
                _recordingManger.TranslationManager.InvokeRecordDescriptors(new AutomationDescriptor[] { sentence.Descriptor.Clone() });
            }
        }
    }

}
