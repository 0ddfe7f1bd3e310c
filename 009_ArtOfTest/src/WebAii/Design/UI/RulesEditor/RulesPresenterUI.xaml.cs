/*
 * Hosts the verification sentence builder: a WPF panel of RuleUI rows, each wrapping an
 * IRuleEditor, kept in step with the _displayedRules list. One Initialize overload opens existing
 * descriptors for editing, and the rows are read-only when the recorder's page differs from the
 * one they were built on. The other overload starts from a captured command, offers the editors
 * that the translator match gives for the selected element, and keeps an empty row with an editor
 * combo at the end. Picking an editor fills that row and appends a new empty one, and selecting a
 * DOM tree node changes the element. On close, OnPrePrompt may veto after validating, and
 * OnPostPrompt records or applies the rows, then detaches from the tree.
 */
namespace ArtOfTest.WebAii.Design.UI.RulesEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Drawing;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Win32;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.UI;
    using ArtOfTest.WebAii.Design.UI.DocumentUIHost;
    using ArtOfTest.WebAii.Design.UI.RecordingSurface;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Editors;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

    /// <summary>
    /// Interaction logic for RulesPresenter.xaml
    /// </summary>
    internal partial class RulesPresenterUI : UserControl, IDesignerDocumentUI
    {
        #region Fields

        /// <summary>
        /// The element that the offered editors are built for; only create mode changes it, through
        /// the captured command or a DOM tree selection.
        /// </summary>
        private Element _currentSelectedElement;
        /// <summary>
        /// Set only by the create-mode Initialize; InitEditors and OnPostPrompt rely on it.
        /// </summary>
        private TranslationManager _currentTranslationManager;
        private DOMExplorer _domTree;
        /// <summary>
        /// Maps an editor display name to its type; InitEditors rebuilds it, and CreateCombo lists
        /// its keys in create mode.
        /// </summary>
        private Dictionary<string, Type> _availableEditors;
        /// <summary>
        /// Same rows in the same order as xRulesPresenter.Children; every add and remove changes
        /// both. In create mode the last row is the empty skeleton.
        /// </summary>
        private List<RuleUI> _displayedRules;
        private CapturedCommand _currentCommand;
        private RuleEditorsCreateMode _mode;
        /// <summary>
        /// The browser that rows validate against; in edit mode each successful FindTargets
        /// replaces it with the browser it reports.
        /// </summary>
        private Browser _currentBrowser;
        /// <summary>
        /// False makes the rows read-only: no validation, no DOM location and no live element.
        /// </summary>
        private bool _isLive;

        private HostDocumentActionType _action;

        #endregion

        #region Constructor Methods & Destructor

        /// <summary>
        /// The mode starts as NotSet, so CreateCombo acts as in edit mode and SetCurrentElement
        /// does nothing until an Initialize overload runs.
        /// </summary>
        public RulesPresenterUI()
        {
            InitializeComponent();
            _mode = RuleEditorsCreateMode.NotSet;
            _availableEditors = new Dictionary<string, Type>();
            _displayedRules = new List<RuleUI>();
        }

        #endregion

        #region Methods


        /// <summary>
        /// Liveness is judged only from the first element descriptor of the first descriptor. If
        /// its PageUri equals browser.PageUri, every row is live; otherwise, or with no browser,
        /// every row is read-only.
        /// </summary>
        public void Initialize(AutomationDescriptor[] descriptors, DomVisualizer domExplorer, DesignerBrowser browser)
        {
            _mode = RuleEditorsCreateMode.EditExisting;

            // Detect if browser on same page for dynamic dropdowns
            ElementDescriptor firstElementDescFromFirstDesriptor;
            if (browser != null)
            {
                // Get the first element descriptor to get its URI 
                // to compare if the selected page is a different than
                // the one used during recording/editing
                AutomationDescriptor firstDesc = descriptors.First();
                // First() throws on an empty array. A first descriptor without element descriptors
                // is logged and the method returns before the browser, the tree or any row is set
                // up.
                if (firstDesc == null || firstDesc.ElementDescriptors.Count < 1)
                {
                    Utils.LogError(ComponentType.RulesEditor, "Initialize", "ElementDescriptors[] passed in is null or empty");
                    return;
                }

                // Get the first element descriptor in the first desc
                firstElementDescFromFirstDesriptor = firstDesc.ElementDescriptors.First().Value;
                _isLive = firstElementDescFromFirstDesriptor.PageUri.Equals(browser.PageUri);
            }
            else
            {
                _isLive = false;
            }

            // Set before the loop, because FindTargets below may replace it for each descriptor.
            _currentBrowser = browser;
            
            // Create editor for each descriptor
            ClearAll();
            // Only the first DOM tree is used, and its surface highlighting stays off while this
            // editor is open.
            _domTree = domExplorer.AvailableDomTrees[0];
            _domTree.EnabledSurfaceHighlight = false;
            if (!_isLive)
            {
                xNoticeText.Text = "Sentences are in 'ReadOnly' mode because the page loaded in 'Recorder' is not the same page the sentences were crafted against." +
                    " If you want dynamic dropdown values, load the page in 'Recorder' and re-launch the builder." +
                    " In 'ReadOnly' mode there is no live validation. You can only edit values with the '[Edit]' button.";

                // The tree stays disabled until OnPostPrompt turns it back on.
                _domTree.Enabled = false;
            }
            else
            {
                // Since we are live, switch the notice off
                xNotice.Visibility = System.Windows.Visibility.Collapsed;
            }

            foreach (AutomationDescriptor desc in descriptors)
            {
                // get a new target elements based on the original
                // elements and the actions parameters.
                if (_isLive)
                {
                    // A descriptor whose targets can't be found is logged and gets no row.
                    try
                    {
                        // Locate the elements
                        ExecutionEngine.FindTargets(browser, desc, out _currentBrowser);
                    }
                    catch (Exception exc)
                    {
                        Utils.LogError(ComponentType.RulesEditor, "Initialize", 
                            string.Format("Failed to find an element for '{0}' descriptor to initialize existing sentence with. Exception: {1}",
                            desc.FriendlyDescription, exc.ToString()));

                        // Couldn't find an element to initialize this sentence with.
                        continue;
                    }
                }

                // Attributes come from the descriptor's runtime type; a null result means the
                // descriptor gets no row.
                RuleEditorAttribute[] attrb = RulesPresenterUI.GetRuleEditorAttribute(desc);
                if (attrb != null)
                {
                    RuleEditorAttribute match = null;

                    // Make sure there is on matching the exact type of IRuleEditor
                    // passed in the descriptor.
                    foreach (RuleEditorAttribute a in attrb)
                    {
                        // Descriptors produced by this control carry their editor's exact type in
                        // EditorType, so this finds the editor they were built with.
                        if (desc.EditorType == a.EditorType)
                        {
                            match = a;
                            break;
                        }
                    }

                    // If for some reason no exact match was found, take the first one
                    if (match == null && attrb.Length > 0)
                        match = attrb[0];

                    // GetRuleEditorAttributes never returns an empty array, so match is set by
                    // now. Existing rows can't be deleted, and a failure here is logged and skips
                    // only this descriptor.
                    try
                    {
                        IRuleEditor editor = this.CreateRuleEditor(match.EditorType);
                        editor.LoadDescriptor(desc, !_isLive);
                        this.AddExistingRule(match.Name, editor, false, !_isLive);
                    }
                    catch (Exception exc)
                    {
                        Utils.LogError(ComponentType.RulesEditor, "Initialize",
                            string.Format("Failure during the initialization for a descriptor. Descriptor '{0}', SentenceEditor '{1}', Error '{2}'",
                                desc.GetType().ToString(), match.EditorType.ToString(), exc.ToString()));

                        // skip to the next one
                        continue;
                    }
                }
            }
        }



        /// <summary>
        /// Order matters: the translation manager must be stored before SetCurrentElement, because
        /// InitEditors uses it, and the editors must be built before CreateNewRuleSkeleton, whose
        /// combo lists them.
        /// </summary>
        public void Initialize(CapturedCommand command, DomVisualizer domExplorer, TranslationManager translatorMgr)
        {
            _mode = RuleEditorsCreateMode.CreateNew;
            _isLive = true;
            // Create editor for each descriptor
            xNotice.Visibility = System.Windows.Visibility.Collapsed;
            ClearAll();
            _currentTranslationManager = translatorMgr;
            _currentCommand = command;
            // In create mode, validation runs against the browser that owns the captured element.
            _currentBrowser = command.Element.OwnerBrowser;

            _domTree = domExplorer.AvailableDomTrees[0];
            _domTree.EnabledSurfaceHighlight = false;
            // Only create mode listens to the tree. OnPostPrompt removes this handler with a new
            // delegate instance, which works because delegates compare by target and method.
            _domTree.TreeNodeSelected += new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs>(dom_TreeNodeSelected);

            // Set to the captured element
            this.SetCurrentElement(command.Element);

            // Create an empty baseic sentence with a combo
            this.CreateNewRuleSkeleton(string.Empty);
        }


        /// <summary>
        /// With several nodes selected, only the first becomes the current element.
        /// </summary>
        void dom_TreeNodeSelected(object sender, ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs e)
        {
            if (e.SelectedNodes != null && e.SelectedNodes.Count > 0)
            {
                this.SetCurrentElement(e.SelectedNodes[0]);
            }
        }

        /// <summary>
        /// SelectedValue is an editor name and a key of _availableEditors, because CreateCombo
        /// fills the items from those keys.
        /// </summary>
        void combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox editorsCombo = (ComboBox)sender; 
            Type bindedEditor = _availableEditors[(string)editorsCombo.SelectedValue];

            IRuleEditor editor = CreateRuleEditor(bindedEditor);
            string error;

            // If the editor rejects the element, the error is shown and the empty row stays as it
            // was.
            if (!editor.Initialize(_currentSelectedElement, !_isLive, out error))
            {
                Utils.ShowErrorDialog("Can't add verification sentence. Error: " + error, System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }
            
            // Fills the empty last row with the editor and lets it be deleted, then appends a new
            // empty row, so one always remains at the end.
            this.AddRuleContent(editor, true, !_isLive);

            // Creare another sentence line with the combo
            this.CreateNewRuleSkeleton(string.Empty);
        }

        /// <summary>
        /// Highlights the row's target in the DOM tree; does nothing in read-only mode or without a
        /// target.
        /// </summary>
        void RulesPresenterUI_LocateInDom(object sender, EventArgs e)
        {
            RuleUI r = (RuleUI)sender;
            Element currentTarget = r.RuleEditor.TargetElement;
            if (currentTarget != null && _isLive)
            {
                _domTree.HighlightTreeNode(currentTarget);
            }
        }

        /// <summary>
        /// A row's validate button checks the row against the current browser.
        /// </summary>
        void RulesPresenterUI_Validate(object sender, EventArgs e)
        {
            RuleUI r = (RuleUI)sender;
            r.ValidateRule(_currentBrowser);
        }

        /// <summary>
        /// Removes the row from both the panel and the list, which keeps them aligned.
        /// </summary>
        void RulesPresenterUI_Delete(object sender, EventArgs e)
        {
            RuleUI r = (RuleUI)sender;
            xRulesPresenter.Children.Remove(r);
            _displayedRules.Remove(r);
        }

        /// <summary>
        /// Edit-mode path: adds a row whose combo shows only the saved name, then fills that row
        /// with the editor.
        /// </summary>
        private void AddExistingRule(string name, IRuleEditor editor, bool enableDelete, bool isReadOnly)
        {
            this.CreateNewRuleSkeleton(name);
            this.AddRuleContent(editor, enableDelete, isReadOnly);
        }

        /// <summary>
        /// Always fills the last row, so a skeleton row must be added first; both callers do this.
        /// An error while wiring the row is logged and not rethrown.
        /// </summary>
        private void AddRuleContent(IRuleEditor editor, bool enableDelete, bool isReadOnly)
        {
            // Add new sentence structure. Get last one, it should be the empty one.
            int index = _displayedRules.Count - 1;
            try
            {
                _displayedRules[index].Initialize(editor);
                _displayedRules[index].Delete += new EventHandler(RulesPresenterUI_Delete);
                _displayedRules[index].Validate +=new EventHandler(RulesPresenterUI_Validate);
                _displayedRules[index].LocateInDom +=new EventHandler(RulesPresenterUI_LocateInDom);
                _displayedRules[index].DisplayIndex = index;

                // Read-only rows get their validate and locate buttons disabled and dimmed to 0.4
                // opacity.
                if (isReadOnly)
                {
                    // Disable buttons
                    _displayedRules[index].xValidate.IsEnabled = false;
                    _displayedRules[index].xLocateInDom.IsEnabled = false;
                    _displayedRules[index].xValidate.Opacity = 0.4;
                    _displayedRules[index].xLocateInDom.Opacity = 0.4;
                }
                else
                {
                    _displayedRules[index].SetElement(editor.TargetElement);
                }

                if (!enableDelete)
                {
                    _displayedRules[index].xDelete.Visibility = System.Windows.Visibility.Collapsed;
                }

            }
            catch (Exception)
            {
                Utils.LogError(ComponentType.RulesEditor, "AddRuleContent", string.Format("Failed to initialize sentence '{0}' for element '{1}'",
                    editor.GetType().ToString(), editor.TargetElement.ToString()));
            }

            // Runs after the try, so a row whose wiring failed also gets its combo disabled, and
            // its editor choice can no longer change.
            ComboBox c = (ComboBox)_displayedRules[index].xDropDownContainer.Content;
            c.IsEnabled = false;
        }

        /// <summary>
        /// Empties the list and the panel together.
        /// </summary>
        private void ClearAll()
        {
            _displayedRules.Clear();
            xRulesPresenter.Children.Clear();
        }

        /// <summary>
        /// editorType must implement IRuleEditor and have a public parameterless constructor, or
        /// this throws.
        /// </summary>
        private IRuleEditor CreateRuleEditor(Type editorType)
        {
            IRuleEditor result = (IRuleEditor)Activator.CreateInstance(editorType);
            return result;
        }

        /// <summary>
        /// Outside create mode this only rejects null. In create mode it rebuilds the editor list
        /// for the element and gives the last, empty row a new combo with that list, so the offered
        /// choices follow the selected element.
        /// </summary>
        private void SetCurrentElement(Element e)
        {
            if (e == null)
            {
                Utils.LogError(ComponentType.RulesEditor, "SetCurrentElement", "Element is null");
                return;
            }

            if (_mode == RuleEditorsCreateMode.CreateNew)
            {
                _currentSelectedElement = e;

                // Initialize the verification editors available
                // based of the selected element's attributes
                this.InitEditors();

                // Also, re-init the last in the row ruleUI to it's new checkup
                if (_displayedRules.Count > 0)
                {
                    _displayedRules[_displayedRules.Count - 1].Initialize(this.CreateCombo(string.Empty));
                    _displayedRules[_displayedRules.Count - 1].SetElement(e);
                }
            }
        }

        private void InitEditors()
        {
            _availableEditors.Clear();
            List<Type> verificationTypes = new List<Type>();

            // Verification types come first from the matched translator, then from its group.
            TranslatorMatch match = _currentTranslationManager.MatchTranslator(_currentSelectedElement, TranslatorSupportTypes.Verification);
            if (match != null)
            {
                if (match.Translator.HasVerificationProvider)
                    verificationTypes.AddRange(match.Translator.VerificationProvider.GetVerifications());

                if (match.Group.HasVerificationProvider)
                    verificationTypes.AddRange(match.Group.VerificationProvider.GetVerifications());

                // Init the dropdown list with all editors attributes
                foreach (Type t in verificationTypes)
                {
                    RuleEditorAttribute[] rulesAtrrb = RulesPresenterUI.GetRuleEditorAttributes(t);
                    if (rulesAtrrb != null)
                    {
                        foreach (RuleEditorAttribute atrbt in rulesAtrrb)
                        {
                            // Dictionary.Add throws on a repeated name, so editor names must be
                            // unique across both providers; nothing here catches the exception.
                            _availableEditors.Add(atrbt.Name, atrbt.EditorType);
                        }
                    }
                }
            }
            else
            {
                // Without a match the editor list stays empty, so the combo offers nothing.
                Utils.LogError(ComponentType.RulesEditor, "InitEditors", "TranslatorMatch is null for current element: " + _currentSelectedElement.ToString());
            }
        }

        /// <summary>
        /// Counts only attributes declared on the type itself (inherit false), and returns null,
        /// never an empty array, when there are none.
        /// </summary>
        private static RuleEditorAttribute[] GetRuleEditorAttributes(Type type)
        {
            object[] atrbs = type.GetCustomAttributes(
                typeof(RuleEditorAttribute), false);

            if (atrbs != null && atrbs.Length > 0)
            {
                List<RuleEditorAttribute> rules = new List<RuleEditorAttribute>();
                foreach (object atrb in atrbs)
                {
                    rules.Add((RuleEditorAttribute)atrb);
                }
                return rules.ToArray();
            }

            return null;
        }

        /// <summary>
        /// Uses the descriptor's runtime type, so a subclass needs its own attribute.
        /// </summary>
        public static RuleEditorAttribute[] GetRuleEditorAttribute(AutomationDescriptor desc)
        {
            return GetRuleEditorAttributes(desc.GetType());
        }

        /// <summary>
        /// Appends a row with a combo to the panel and the list, and returns its index. An empty
        /// name means a new create-mode row, which gets the current element; a saved name means an
        /// edit-mode row.
        /// </summary>
        private int CreateNewRuleSkeleton(string existingName) 
        {
            ComboBox newCombo = CreateCombo(existingName);
            RuleUI rule = new RuleUI();
            rule.Initialize(newCombo);
            xRulesPresenter.Children.Add(rule);

            _displayedRules.Add(rule);

            if (string.IsNullOrEmpty(existingName))
                rule.SetElement(_currentSelectedElement);

            return _displayedRules.Count - 1;
        }

        /// <summary>
        /// Create mode lists the current editor names and reacts to a choice. Any other mode shows
        /// only existingName, preselected and with no handler, so the choice can't change.
        /// </summary>
        private ComboBox CreateCombo(string existingName)
        {
            ComboBox combo = new ComboBox();
            combo.MinWidth = 100;
            combo.Padding = new Thickness(5, 0, 5, 0);
            combo.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            combo.FontFamily = new System.Windows.Media.FontFamily("Corbel");
            combo.FontSize = 12;
            combo.Height = 23;

            if (_mode == RuleEditorsCreateMode.CreateNew)
            {
                foreach (string s in _availableEditors.Keys)
                {
                    combo.Items.Add(s);
                }
                combo.SelectionChanged += new SelectionChangedEventHandler(combo_SelectionChanged);
            }
            else
            {
                combo.Items.Add(existingName);
                combo.SelectedIndex = 0;
            }
            return combo;
        }

        /// <summary>
        /// Validates every row without stopping at the first failure, so each row shows its own
        /// state. In create mode the empty last row is skipped: with rows 0 and 1 plus skeleton 2,
        /// count is 2 and only rows 0 and 1 are checked.
        /// </summary>
        private bool ValidateAll() 
        {
            // During creation all items are > 0 we want to disregard the last because
            // it is an internal one the user never sees.
            // During edit, we want them all.
            int count = _mode == RuleEditorsCreateMode.CreateNew ? _displayedRules.Count - 1 : _displayedRules.Count;
            bool noErrors = true;

            for (int r = 0; r < count; r++)
            {
                if(!_displayedRules[r].ValidateRule(_currentBrowser))
                {
                    // No need to initialize now. Validity will be visible on each rule ui
                    // and the result will be displayed after we verified all
                    noErrors = false;
                }
            }

            return noErrors;
                
        }
        #endregion

        #region Properties

        /// <summary>
        /// Counts every row, including the empty create-mode row.
        /// </summary>
        public int RulesCount
        {
            get 
            {
                if (_displayedRules == null)
                    return 0;

                return (_displayedRules.Count); 
            }
        }

        /// <summary>
        /// Used in creation from above
        /// </summary>
        public AutomationDescriptor[] Descriptors
        {
            // Builds descriptors from every row except the last, which is the empty one in create
            // mode. Each read shows an error dialog for every row whose parameters fail and leaves
            // that row out. A row whose descriptor throws is logged and left out. EditorType is
            // stamped so that the edit-mode Initialize can later pick the same editor.
            get 
            {
                List<AutomationDescriptor> result = new List<AutomationDescriptor>();
                for (int r = 0; r < _displayedRules.Count - 1; r++)
                {
                    string error;
                    if (_displayedRules[r].RuleEditor.ValidateParameters(out error))
                    {
                        try
                        {
                            AutomationDescriptor toAdd = _displayedRules[r].Descriptor;
                            // Set the editor
                            toAdd.EditorType = _displayedRules[r].RuleEditor.GetType();
                            result.Add(toAdd);
                        }
                        catch (Exception exc)
                        {
                            Utils.LogError(ComponentType.RulesEditor, "get_Descriptors[]",
                                string.Format("Getting descriptor for sentence {0} failed. Skipping descriptor. Exception: {1}",
                                _displayedRules[r].RuleEditor.GetType().ToString(), exc.ToString()));
                            //Skip descriptor. can't get it
                            continue;
                        }
                    }
                    else
                    {
                        // Show message for sentence in error.
                        ArtOfTest.WebAii.Design.Utils.ShowErrorDialog(string.Format("Unable to save the following sentence '{0}'. Sentence parameters are in error, Error: '{1}'.",
                            _displayedRules[r].RuleEditor.GetType().ToString(), error), System.Windows.Forms.MessageBoxButtons.OK);
                    }

                }
                return result.ToArray(); 
            }
        }

        public CapturedCommand Command
        {
            get { return _currentCommand; }
        }

        #endregion

        #region IDesignerDocumentUI Members


        /// <summary>
        /// Returning true cancels the close. That happens only for OK in live mode, when some row
        /// fails ValidateAll and the user answers No or Cancel to the warning. Read-only sessions
        /// and other buttons skip validation entirely.
        /// </summary>
        public bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK &&
                _isLive &&
                !ValidateAll() &&
                Utils.ShowWarningDialog("Some sentences are in error. Are you sure you want to continue?",
                System.Windows.Forms.MessageBoxButtons.YesNoCancel) != System.Windows.Forms.DialogResult.Yes)
            {
                // cancel the close
                return true;
            }
            return false;
        }

        /// <summary>
        /// After an accepted OK, create mode records the Descriptors result, dialogs included,
        /// against the captured command, and edit mode lets each row apply its edits. The tree
        /// handler is removed and the tree re-enabled whatever the outcome.
        /// </summary>
        public void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            if(prompt == System.Windows.Forms.DialogResult.OK && !closeCancelled)
            {
                if(_mode == RuleEditorsCreateMode.CreateNew)
                {
                    _currentTranslationManager.InvokeRecordDescriptors(_currentCommand, this.Descriptors);
                }
                else if (_mode == RuleEditorsCreateMode.EditExisting)
                {
                    // Descriptors will be applied when requested
                    foreach (RuleUI ui in _displayedRules)
                    {
                        ui.Apply();
                    }
                }
            }

            _domTree.TreeNodeSelected -= new EventHandler<ArtOfTest.WebAii.Design.EventArguments.TreeViewNodeSelectedEventArgs>(dom_TreeNodeSelected);
            _domTree.Enabled = true;
        }

        public HostDocumentActionType Action
        {
            get { return _action; }
            set { _action = value; }
        }

        #endregion
    }
}
