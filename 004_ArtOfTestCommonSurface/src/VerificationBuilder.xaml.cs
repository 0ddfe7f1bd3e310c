/*
 * Drives the verification builder panel: a list of captured elements and, for the selected
 * element, a sentence list of verifications that can be checked, filtered by category and
 * recorded. AddElements fills the element list from an index-keyed lookup. Opening an element on
 * the verification tab initializes the sentence list through the managers given to Initialize. A
 * selection made by the user raises ElementSelectionChange, while SelectElement moves the
 * selection without raising it. When the sentence list reports it has loaded, the category combo
 * box is rebuilt with "All Categories" first.
 */
namespace ArtOfTest.Common.Surface
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using ArtOfTest.Common.Design.UI.RecordingSurface;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Translation;

    /// <summary>
    /// Interaction logic for VerificationBuilder.xaml
    /// </summary>
    internal partial class VerificationBuilder : UserControl
    {
        #region Event Handling

        /// <summary>
        /// Event when a user clicks a new element to select in the Verification Builder
        /// </summary>
        public event EventHandler<GenericEventArgs<int>> ElementSelectionChange;
        #endregion

        #region Fields
        /// <summary>
        /// Keyed by position in LoadedElements; SelectVerificationTab looks elements up by
        /// SelectedIndex.
        /// </summary>
        Dictionary<int, HighlightInfo> _elementLookup;
        /// <summary>
        /// Set only while SelectElement runs, so the list's SelectionChanged does not echo a
        /// programmatic change back out as an event.
        /// </summary>
        private bool _selectTriggeredExternally;
        private TranslationManager _manager;
        BitmapImage _chkBoxCheckedState;
        BitmapImage _chkBoxUnCheckedState;
        IRecordingManager _recordingManger;
        /// <summary>
        /// True while the combo box is rebuilt, so the selection changes caused by rebuilding do
        /// not filter the sentence list.
        /// </summary>
        private bool _isLoadingCategories;

        /// <summary>
        /// Is check box toggled
        /// </summary>
        private bool _isChecked;
        #endregion

        public VerificationBuilder()
        {
            this.InitializeComponent();
            // The verification view and add button start disabled until an element is opened on
            // the verification tab.
            this.verificationViewContainer.IsEnabled = false;
            this.btnAddToProject.IsEnabled = false;
            Loaded += new RoutedEventHandler(VerificationBuilder_Loaded);

            _chkBoxUnCheckedState = new BitmapImage(new Uri("/ArtOfTest.Common.Design;component/Resources/icon_checkmark.off.png", UriKind.Relative));
            _chkBoxCheckedState = new BitmapImage(new Uri("/ArtOfTest.Common.Design;component/Resources/icon_checkmark.on.png", UriKind.Relative));
        }

        #region Methods
        public void Initialize(TranslationManager manager, IRecordingManager recordingManager)
        {
            _manager = manager;
            _recordingManger = recordingManager;
        }

        void VerificationBuilder_Loaded(object sender, RoutedEventArgs e)
        {
            sentenceList.VerificationLoaded += new EventHandler(sentenceList_VerificationLoaded);
        }

        void sentenceList_VerificationLoaded(object sender, EventArgs e)
        {
            this._isLoadingCategories = true;

            this.categories.Items.Clear();
            ComboBoxItem comboItem = new ComboBoxItem();
            comboItem.Content = "All Categories";
            comboItem.Style = (Style)this.FindResource("ComboBoxItemStyle1");
            this.categories.Items.Add(comboItem);
            // Setting index 0 raises SelectionChanged, which the loading flag suppresses.
            this.categories.SelectedIndex = 0;

            // Sorts the sentence list's own Categories list in place before the entries are added.
            this.sentenceList.Categories.Sort();
            foreach (string category in this.sentenceList.Categories)
            {
                ComboBoxItem catItem = new ComboBoxItem();
                catItem.Content = category;
                catItem.Style = (Style)this.FindResource("ComboBoxItemStyle1");
                this.categories.Items.Add(catItem);
            }

            this._isLoadingCategories = false;
        }

        private void LoadedElements_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This check will tell us whether or not the selection changed in response 
            // to an external command or click from user
            if (!this._selectTriggeredExternally)
                this.OnElementSelectionChange(this.LoadedElements.SelectedIndex);
        }

        private void availableVerifications_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.SelectVerificationTab();
        }

        private void ElementsTab_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.SelectElementTab();
        }

        /// <summary>
        /// newIndex must be a valid item index, or reading Items for ScrollIntoView fails. The flag
        /// wraps the index change so LoadedElements_SelectionChanged skips raising
        /// ElementSelectionChange, then the view switches to the element tab.
        /// </summary>
        public void SelectElement(int newIndex)
        {
            // reset this since we know its being triggered externally
            this._selectTriggeredExternally = true;

            // Set the selected index in the list box and call the outgoing selection method to trigger the new elements data
            this.LoadedElements.SelectedIndex = newIndex;

            // make sure its visible to the user
            this.LoadedElements.ScrollIntoView(this.LoadedElements.Items[newIndex]);

            // cause the click selection change (switch to element tab)
            this.SelectElementTab();

            // reset the external trigger flag
            this._selectTriggeredExternally = false;
        }

        public void AddElements(Dictionary<int, HighlightInfo> elements)
        {
            this._elementLookup = elements;

            foreach (KeyValuePair<int, HighlightInfo> pair in this._elementLookup)
            {
                ListBoxItem item = new ListBoxItem();
                item.Style = (Style)this.FindResource("ListBoxItemStyle1");
                item.Content = (pair.Value.Element.ParsedElement).ToString();
                item.ToolTip = (pair.Value.Element.ParsedElement).ToString();
                // Each item is inserted at its key, so a key must not exceed the item count at
                // that moment; keys 0, 1, 2 taken in that order give items at indexes 0, 1, 2
                // matching the lookup.
                this.LoadedElements.Items.Insert(pair.Key, item);
            }
        }

        /// <summary>
        /// Open up the sentence builder for this element
        /// </summary>
        private void SelectVerificationTab()
        {
            // Nothing is opened when no element is selected (index -1).
            if (this.LoadedElements.SelectedIndex < 0)
                return;

            this.verificationViewContainer.Opacity = 1.0;
            this.btnAddToProject.Opacity = 1.0;
            this.verificationViewContainer.IsEnabled = true;
            this.btnAddToProject.IsEnabled = true;

            // Opening an element resets the show-only-selected toggle to unchecked.
            this.chkEnableSentence.Source = this._chkBoxUnCheckedState;
            this._isChecked = false;

            this.sentenceList.Initialize(this._manager, this._elementLookup[this.LoadedElements.SelectedIndex].Element, this._recordingManger);


        }

        /// <summary>
        /// Switching to the element tab disables the verification view and add button and dims both
        /// to half opacity.
        /// </summary>
        private void SelectElementTab()
        {
            this.ElementsTab.IsSelected = true;
            this.verificationViewContainer.IsEnabled = false;
            this.btnAddToProject.IsEnabled = false;
            this.verificationViewContainer.Opacity = .50;
            this.btnAddToProject.Opacity = .50;
        }
        #endregion

        #region Event Handling Methods
        protected void OnElementSelectionChange(int newIndex)
        {
            // The handler is copied to a local before the null check; the sender passed is the
            // LoadedElements list box, not this control.
            EventHandler<GenericEventArgs<int>> handler = ElementSelectionChange;
            if (handler != null)
                handler(this.LoadedElements, new GenericEventArgs<int>(newIndex));
        }

        /// <summary>
        /// Toggles between showing only checked sentences and showing all; turning it off shows all
        /// sentences and then reapplies the category chosen in the combo box.
        /// </summary>
        private void chkEnableSentence_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this._isChecked)
            {
                this.chkEnableSentence.Source = this._chkBoxUnCheckedState;
                this._isChecked = false;

                this.sentenceList.ShowAll();
                this.sentenceList.FilterByCategory(((ComboBoxItem)this.categories.SelectedItem).Content.ToString());
            }
            else
            {
                this.chkEnableSentence.Source = this._chkBoxCheckedState;
                this._isChecked = true;
                this.sentenceList.ShowOnlySelected();
            }
        }
        #endregion

        private void categories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignore this when we're loading categories for the first time for some odd reason everything else updates off of this event
            if (this._isLoadingCategories == false)
                this.sentenceList.FilterByCategory(((ComboBoxItem)e.AddedItems[0]).Content.ToString());
        }

        private void btnAddToProject_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With nothing checked an error dialog is shown and the loop below does nothing.
            List<Sentence> sentences = this.sentenceList.GetSelectedSentences();
            if (sentences.Count == 0)
            {
                Common.Design.UI.MessageBoxes.ShowErrorDialog("Please put a check in the check box next to the verifications you want to add to the project.");
            }

            foreach (Sentence s in sentences)
            {
                // Each sentence writes its state into its descriptor first, so the clone passed
                // for recording carries the current values.
                s.PersistToDescriptor();
                this._recordingManger.TranslationManager.InvokeRecordDescriptors(s.Descriptor.Clone());
            }
        }
    }
}
