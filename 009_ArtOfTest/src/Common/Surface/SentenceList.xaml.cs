/*
 * Shows the verifications that apply to one target element as a checkable list and lets a host
 * filter it. Initialize records the translation manager, target and recording manager, clears the
 * list and starts a background load. The worker asks the translation manager for the matching
 * translator, builds one descriptor per verification type bound to the target, and expands each
 * into preview sentences. The completed handler runs back on the UI thread. It wraps each sentence
 * in a SentenceUI3D inside a ListBoxItem, gathers the distinct category texts and raises
 * VerificationLoaded. ShowOnlySelected, ShowAll and FilterByCategory only change item visibility,
 * and they share the _showingSelectedOnly flag so a category change still hides unchecked items
 * while that mode is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.UI.RecordingSurface;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace ArtOfTest.Common.Surface
{
    /// <summary>
    /// Interaction logic for SentenceList.xaml
    /// </summary>
    internal partial class SentenceList : UserControl
    {        
        /// <summary>
        /// Loads the check list off the UI thread; only one load runs at a time, so an Initialize
        /// that arrives while it is busy clears the list and the new load starts when it ends.
        /// </summary>
        BackgroundWorker _worker;

        /// <summary>
        /// Set by Initialize and read on the worker thread by GetSentencesList.
        /// </summary>
        TranslationManager _manager;        
        /// <summary>
        /// Latest target asked for. Initialize ignores a call with the same reference, and the
        /// completed handler compares this with _loadingTarget to detect a target that changed
        /// during a load.
        /// </summary>
        ITargetElement _target;
        // Target read by the worker; written only while the worker is idle.
        ITargetElement _loadingTarget;
        /// <summary>
        /// Distinct category texts of the loaded items, in first-seen order, rebuilt by each
        /// completed load and handed out through Categories.
        /// </summary>
        List<string> _categories;
        /// <summary>
        /// Used by the locate-in-DOM handler that every item shares.
        /// </summary>
        IRecordingManager _recordingManager;

        /// <summary>
        /// Set by ShowOnlySelected and cleared by ShowAll. FilterByCategory reads it so that
        /// picking a category does not reveal unchecked items.
        /// </summary>
        bool _showingSelectedOnly;

        public event EventHandler VerificationLoaded;

        /// <summary>
        /// Raised at the end of each completed load, after items and categories are in place, so
        /// listeners can read Categories.
        /// </summary>
        protected void OnVerificationLoaded()
        {
            if (VerificationLoaded != null)
            {
                VerificationLoaded(this, new EventArgs());
            }
        }

		public SentenceList()
		{
            InitializeComponent();
            _categories = new List<string>();

            _worker = new BackgroundWorker();
            _worker.DoWork += new DoWorkEventHandler(_worker_DoWork);
            _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
		}

        public void Initialize(TranslationManager manager, ITargetElement target, IRecordingManager recordingManager)
        {
            // Reference comparison: asking again for the target already loaded keeps the list and
            // its check marks untouched.
            if (_target == target)
            {
                return;
            }
            loadingImage.Visibility = Visibility.Visible;
            _manager = manager;
            _target = target;
            _recordingManager = recordingManager;
            // Emptying the list at once means GetSelectedSentences returns nothing for the old
            // target while the new load runs.
            SentenceListBox.Items.Clear();
            // RunWorkerAsync throws if a run is already going, hence the IsBusy guard. When busy,
            // the completed handler starts a new load for the current target.
            if (!_worker.IsBusy)
            {
                _loadingTarget = target;
                _worker.RunWorkerAsync();
            }            
        }
        
        /// <summary>
        /// Unhooks each item's Validate and LocateInDom handlers before emptying the list, so the
        /// SentenceUI3D objects stop calling back into this control.
        /// </summary>
        public void Clear()
        {
            // cleanup old items
            foreach (ListBoxItem item in SentenceListBox.Items)
            {
                ((SentenceUI3D)item.Tag).Validate -= new EventHandler(sentenceUI_Validate);
                ((SentenceUI3D)item.Tag).LocateInDom -= new EventHandler(sentenceUI_LocateInDom);
            }
            SentenceListBox.Items.Clear();
        }

        /// <summary>
        /// Walks every item, hidden ones included, and returns in list order the Sentence of each
        /// item whose SentenceUI3D is checked. An empty list gives an empty result.
        /// </summary>
        public List<Sentence> GetSelectedSentences()
        {
            List<Sentence> selectedSentences = new List<Sentence>();
            foreach (ListBoxItem item in SentenceListBox.Items)
            {
                if (((SentenceUI3D)item.Tag).IsChecked)
                {
                    selectedSentences.Add(((SentenceUI3D)item.Tag).Sentence);
                }
            }

            return selectedSentences;
        }

        /// <summary>
        /// Only collapses unchecked items. Checked items keep their current visibility, so one
        /// already hidden by the category filter stays hidden.
        /// </summary>
        public void ShowOnlySelected()
        {
            foreach (ListBoxItem item in SentenceListBox.Items)
            {
                if (!((SentenceUI3D)item.Tag).IsChecked)
                {
                    // Hide      
                    item.Visibility = Visibility.Collapsed;
                }
            }
            _showingSelectedOnly = true;
        }

        /// <summary>
        /// Makes every item visible and ends selected-only mode, which also drops any category
        /// filter, so a caller that wants the filter must apply it again.
        /// </summary>
        public void ShowAll()
        {
            foreach (ListBoxItem item in SentenceListBox.Items)
            {
                item.Visibility = Visibility.Visible;
            }
            _showingSelectedOnly = false;
        }

        /// <summary>
        /// Recomputes each item's visibility from scratch, first from the category match and then
        /// by collapsing unchecked items while selected-only mode is on. For example, with category
        /// "Text" in selected-only mode, an unchecked "Text" item is shown by the first step and
        /// collapsed by the second.
        /// </summary>
        public void FilterByCategory(string category)
        {
            foreach (ListBoxItem item in SentenceListBox.Items)
            {
                // Check candidate against the filter
                if (category == "All Categories")
                {
                    // This literal matches the first combo entry that VerificationBuilder adds,
                    // and that entry shows every item whatever its category.
                    item.Visibility = Visibility.Visible;
                }
                else
                {
                    // Case-insensitive ordinal match against the category text that the item's
                    // SentenceUI3D displays.
                    if (((SentenceUI3D)item.Tag).txtCategory.Text.Equals(category, StringComparison.OrdinalIgnoreCase))
                    {
                        item.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                }

                // See if we are showing selected verifications only, if so then check them
                if (_showingSelectedOnly)
                {
                    if (!((SentenceUI3D)item.Tag).IsChecked)
                    {
                        item.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread, so it builds plain Sentence objects and passes them to the
        /// completed handler through e.Result instead of touching controls.
        /// </summary>
        void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            e.Result = GetSentencesList();
        }

        /// <summary>
        /// Runs back on the UI thread, so it is the place that creates controls. A failure in
        /// DoWork gives an empty list.
        /// </summary>
        void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If Initialize changed the target during the run, this result is dropped and a new
            // run starts for the latest target. The list and the loading image stay as they are
            // until a run finishes for the current target.
            if (_loadingTarget != _target)
            {
                _loadingTarget = _target;
                _worker.RunWorkerAsync();
                return;
            }
            // e.Result is read only when there was no error, because reading it after a failure
            // rethrows the error.
            Sentence[] sentences = e.Error == null ? (Sentence[])e.Result : new Sentence[0];
            // Rebuilt per load, so after the loop it holds exactly the distinct categories of the
            // new items.
            _categories.Clear();

            foreach (Sentence sentence in sentences)
            {
                // The SentenceUI3D object rides in Tag, and every other method casts it back to
                // reach the check state, the sentence and the category text. The item shows the
                // visual that VisualizeSentence returns.
                SentenceUI3D ui = new SentenceUI3D(null);
                ListBoxItem item = new ListBoxItem();
                item.Style = (Style)FindResource("ListBoxItemStyle1");
                item.Tag = ui;
                item.Content = ui.VisualizeSentence(sentence);

                ui.UnSelect();                
                SentenceListBox.Items.Add(item);
                ui.Validate += new EventHandler(sentenceUI_Validate);
                ui.LocateInDom += new EventHandler(sentenceUI_LocateInDom);

                // Collect categories                 
                if (!_categories.Contains(ui.txtCategory.Text))
                {
                    // The Contains check keeps duplicates out and preserves first-seen order.
                    _categories.Add(ui.txtCategory.Text);
                }
            }
            // Hidden only after the list is filled.
            loadingImage.Visibility = Visibility.Hidden;
            OnVerificationLoaded();
        }

        /// <summary>
        /// Whichever item raises it, the locate request always uses the control's current target,
        /// because every item belongs to that target.
        /// </summary>
        void sentenceUI_LocateInDom(object sender, EventArgs e)
        {
            _recordingManager.LocateInDOM(_target);
        }

        void sentenceUI_Validate(object sender, EventArgs e)
        { }

        /// <summary>
        /// Reads only _manager and _loadingTarget, since it runs on the worker thread. Verification
        /// types come first from the matched translator and then from its group, and with no match
        /// the result is empty. Each type is created through its parameterless constructor, bound
        /// to the target under its primary key, and turned into a Sentence whose preview list may
        /// yield several sentences.
        /// </summary>
        private Sentence[] GetSentencesList()
        {
           TranslatorMatch match = _manager.MatchTranslator(_loadingTarget, TranslatorSupportTypes.Verification);

            List<Type> verificationDescriptors = new List<Type>();
            List<Sentence> sentences = new List<Sentence>();
            
            if (match != null)
            {
                if (match.Translator.HasVerificationProvider)
                {
                    verificationDescriptors.AddRange(match.Translator.VerificationProvider.GetVerifications());
                }
                if (match.Group.HasVerificationProvider)
                {
                    verificationDescriptors.AddRange(match.Group.VerificationProvider.GetVerifications());
                }
            }
            

            foreach (Type vType in verificationDescriptors)
            {
                AutomationDescriptor descriptor = (AutomationDescriptor)Activator.CreateInstance(vType);
                descriptor.Targets.Add(descriptor.PrimaryTargetKey, _loadingTarget);

                Sentence s = Sentence.CreateNew(descriptor, false, false);
                // CreateNew can return null, and such a descriptor adds nothing.
                if (s != null)
                {
                    sentences.AddRange(s.GeneratePreviewList());
                }
            }

            return sentences.ToArray();
        }

        /// <summary>
        /// Keeps the IsSelected flag of each SentenceUI3D in step with the list box: the first
        /// removed item is cleared and the first added item is set. A change that only removes
        /// items leaves the flags as they are.
        /// </summary>
        private void SentenceListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Unselect unselected items
            if (e.AddedItems.Count > 0)
            {
                if (e.RemovedItems.Count > 0)
                {
                    if (e.RemovedItems[0] is ListBoxItem)
                    {
                        if (((ListBoxItem)e.RemovedItems[0]).Tag != null)
                        {
                            ((SentenceUI3D)((ListBoxItem)e.RemovedItems[0]).Tag).IsSelected = false;
                        }
                    }
                }

                // Select added item
                if (e.AddedItems[0] is ListBoxItem)
                {
                    if (((ListBoxItem)e.AddedItems[0]).Tag != null)
                    {
                        ((SentenceUI3D)((ListBoxItem)e.AddedItems[0]).Tag).IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, so sorting it, as VerificationBuilder does, reorders
        /// the field itself until the next load rebuilds it.
        /// </summary>
        public List<string> Categories
        {
            get
            {
                return _categories;
            }

            set
            {
                _categories = value;
            }
        }

    }
}
