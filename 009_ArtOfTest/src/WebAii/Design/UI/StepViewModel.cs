/*
 * Wraps one automation step for display and editing in a WPF step list, raising property-change
 * notifications so bindings stay current. An instance is one of three kinds: a standard step, the
 * primary branch of a logic block, or a dependent branch that points back to its primary. A fourth
 * form, built without a step, is the empty placeholder row used to add a manual step. Changes on
 * the wrapped step and on a logic block's verification flow in through event handlers and refresh
 * the descriptions and glyphs. The step's number is worked out from its position in its container
 * and the container's parent chain. Dispose detaches the handlers. A small converter at the end
 * maps booleans to WPF visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Data;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;
using ArtOfTest.WebAii.Design.Tracking;

namespace ArtOfTest.WebAii.Design.UI
{
    [System.Diagnostics.DebuggerDisplay("{Description}")]
    public class StepViewModel : INotifyPropertyChanged, IStepViewModel, IDisposable
    {
        string _description;
        BitmapSource _resultGlyph;
        ListViewModel _items;
        ListViewModel _container;
        AutomationStepBase _step;
        /// <summary>
        /// Only primary branches create this map, keyed by each dependent branch's data; the values
        /// start as null, and BreakOnExecution and UpdateDescription call into every value, so
        /// those must be set before either runs.
        /// </summary>
        Dictionary<LogicalBranchData, StepViewModel> _dependentBranches;
        LogicalBranchData _branchData;
        StepViewModel _primaryBranch;
        StepViewModelType _type;
        ICustomEditor _customEditor;
        string _errorText;
        bool _hasBeenCut;
        /// <summary>
        /// Caches the last result of GetHierarchicalOrder so that CurrentOrder can return it
        /// without walking the container tree again.
        /// </summary>
        int _currentOrder;
        /// <summary>
        /// Nullable caches: null means not yet computed. canRemoveDescription is reset to null
        /// whenever the custom description changes; canChangeVerification is never reset here.
        /// </summary>
        bool? canChangeVerification;
        bool? canRemoveDescription;
        BitmapImage _source;
        bool _zoomIn;
        #region Glyphs
        /// <summary>
        /// Resource images turned into byte arrays once per type and shared by every instance;
        /// TypeGlyph and AssociateVerificationGlyph hand them to bindings.
        /// </summary>
        private static byte[] verification = Common.Utils.ImageToByteArray(Properties.Resources.VerifyStep);
        private static byte[] action =  Common.Utils.ImageToByteArray(Properties.Resources.actionimage);
        private static byte[] wait = Common.Utils.ImageToByteArray(Properties.Resources.WaitStep);
        private static byte[] coded = Common.Utils.ImageToByteArray(Properties.Resources.ScriptStep);
        private static byte[] extraction = Common.Utils.ImageToByteArray(Properties.Resources.ExtractStep);
        private static byte[] ifthenelse = Common.Utils.ImageToByteArray(Properties.Resources.LogicalStep);
        private static byte[] whileloop = Common.Utils.ImageToByteArray(Properties.Resources.whileloop);
        private static byte[] forloop = Common.Utils.ImageToByteArray(Properties.Resources.forloop);
        private static byte[] error = Common.Utils.ImageToByteArray(Properties.Resources.stop);
        private static byte[] logicalcontext = Common.Utils.ImageToByteArray(Properties.Resources.resultset_next);
        private static byte[] changeverification = Common.Utils.ImageToByteArray(Properties.Resources.change_verification);
        private static byte[] comment = Common.Utils.ImageToByteArray(Properties.Resources.comment);
        private static byte[] manual = Common.Utils.ImageToByteArray(Properties.Resources.AddManualStep);
        #endregion
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copies the delegate to a local first, so a handler that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        // Constructors
        #region Constructors
        /// <summary>
        /// Primary branch of a logic block
        /// </summary>
        public StepViewModel(ListViewModel container, AutomationStep step, IEnumerable<LogicalBranchData> dependentBranches, LogicalBranchData branchData)
            : this(container, step, branchData)
        {
            // The branch data becomes the key, and each slot stays null until the matching
            // dependent view model is assigned to it.
            _dependentBranches = new Dictionary<LogicalBranchData, StepViewModel>();
            foreach (LogicalBranchData data in dependentBranches)
            {
                _dependentBranches.Add(data, null);
            }
            _type = StepViewModelType.PrimaryBranch;
        }
        /// <summary>
        /// Dependent branch of a logic block
        /// </summary>
        public StepViewModel(ListViewModel container, AutomationStep step, StepViewModel primaryBranch, LogicalBranchData branchData)
            : this(container, step, branchData)
        {
            _primaryBranch = primaryBranch;
            _type = StepViewModelType.DependentBranch;
        }
        /// <summary>
        /// Regular step
        /// </summary>
        public StepViewModel(ListViewModel container, AutomationStep step, LogicalBranchData branchData)
        {
            // Every construction gives the step a fresh RunTimeId, so wrapping the same step again
            // replaces its earlier id.
            step.RunTimeId = Guid.NewGuid();
            _step = step;
            _branchData = branchData;
            
            LogicalDescriptor logical = _step.AutoStep as LogicalDescriptor;
            if (_branchData != null && logical != null)
            {
                // For a logic branch, the branch's Description is a format string and {0} receives
                // the verification text. With a format of "If {0}" and a verification reading "x",
                // the result is "If x".
                _description = string.Format(
                    branchData.Description,
                    GetLogicalVerificationDescription(logical));

                if (logical.Verification != null)
                {
                    // Subscribed so that a later change to the verification marks the test dirty
                    // and can rebuild this description; Dispose and SetLogicalVerification take
                    // the handler off again.
                    logical.Verification.PropertyChanged += OnLogicalVerificationStepPropertyChanged;
                }
            }
            else
                _description = _step.Description;
            _container = container;
            _type = StepViewModelType.Standard;
            // Every change on the step is forwarded under the same property name and then triggers
            // UpdateDescription.
            _step.PropertyChanged += new PropertyChangedEventHandler(OnStepPropertyChanged);
        }
        public BitmapImage Source
        {
            get
            {
                // Built lazily on first read. ReloadImage clears the cached image so the next read
                // builds it again.
                if (_source == null)
                {
                    // Only a MemoryStream result is used; any other stream type is treated as no
                    // image at all.
                    MemoryStream image = ((_step as AutomationStep).GetImage()) as MemoryStream;
                    if (image != null)
                    {
                        _source = Common.Utils.GetBitmapImage(image);
                    }
                    if (_source == null)
                    {
                        // Used when the step gives no image or the bitmap could not be made from
                        // it.
                        _source = TestVisualizer.TestVisualizer.GetGenericStepImage(_step as AutomationStep);
                    }
                }
                return _source;
            }
        }
        /// <summary>
        /// Empty line
		/// </summary>
		public StepViewModel(ListViewModel container)
		{
			_container = container;
			_type = StepViewModelType.Standard;
			// The placeholder row has no step. Most getters check IsEmptyStep first and return a
			// fixed value instead of reading the step.
			IsEmptyStep = true;
		}
		
		bool isExpanded = false;
		public bool IsExpanded
		{
			get
			{
				return isExpanded;
			}
			set
			{
				isExpanded = value;
				OnPropertyChanged("IsExpanded");
				// Margin depends on IsExpanded, so its notification is raised here as well.
				OnPropertyChanged("Margin");
			}
		}
		
		public Thickness Margin
		{ get {
				if (IsExpanded)
					return new Thickness(0);
				// When collapsed, the row is shifted by half a unit up and left, with half a unit
				// added on the right and bottom.
				return new Thickness(-.5, -.5, .5, .5);
			} }
		double opacity = 1;
		public double Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				if (value != opacity)
				{
					opacity = value;
					OnPropertyChanged("Opacity");
				}
			}
		}
		
		public bool IsEmptyStep { get; set; }

		public bool ShouldCheckEnabled
		{ get { return !IsEmptyStep; } }

		public bool ZoomIn
		{
			get
			{
				return _zoomIn;
			}

			set
			{
				if (_zoomIn != value)
				{
					_zoomIn = value;
					OnPropertyChanged("ZoomIn");
				}
			}
        }
		#endregion

		#region Properties
		public string Title
		{
			get
			{
				// Reading Order recomputes the hierarchical number. For order 4 and description
				// "Click", the title is "4.Click".
				return string.Format("{0}.{1}", Order, Description);
			}
		}
        public bool CanSetAsVerification
        {
            get
            {
				if (IsEmptyStep)
					return false;
                VerificationDescriptor verification = _step.AutoStep as VerificationDescriptor;
                // True only for a verification descriptor that is not already of the Verification
                // type, so it offers conversion from wait or extraction.
                return verification != null && _step.AutoStep.StepType != AutomationDescriptorType.Verification;
            }
        }
        public bool CanSetAsWait
        {
            get
            {
				if (IsEmptyStep)
					return false;
                VerificationDescriptor verification = _step.AutoStep as VerificationDescriptor;
                // The descriptor must report SupportsWait and must not already be a wait.
                return verification != null && verification.SupportsWait && _step.AutoStep.StepType != AutomationDescriptorType.Wait;
            }
        }

        public bool CanSetAsExtraction
        {
            get
            {
				if (IsEmptyStep)
					return false;
                VerificationDescriptor verification = _step.AutoStep as VerificationDescriptor;
                // Wait-only verifications are excluded, and the descriptor has to support
                // extraction and not already be one.
                return verification != null && !verification.IsWaitOnly
                        && _step.AutoStep.StepType != AutomationDescriptorType.Extraction
                        && verification.SupportsExtraction;
            }
        }

        public bool CanRemoveStep
        {
            get
            {
				if (IsEmptyStep)
					return false;
                // A dependent branch cannot be removed on its own; only the primary branch or a
                // standard step can.
                return StepViewModelType != StepViewModelType.DependentBranch;
            }
        }
        public bool CanLoadCustomEditor
        {
            get
            {
				if (IsEmptyStep)
					return false;
                return _step.AutoStep.CanGenerateCustomEditor(this);
            }
            // The assigned value is ignored; setting this only tells bindings to re-read the
            // computed getter. SetLogicalVerification relies on this.
            set
            {
                OnPropertyChanged("CanLoadCustomEditor");
            }
        }
        public bool IsVerification
        {
            get
            {
				if (IsEmptyStep)
					return false;
                return (_step.AutoStep as VerificationDescriptor) != null;
            }
        }
        public bool IsNavigateTo
        {
            get
            {
				if (IsEmptyStep)
					return false;
                return (_step.AutoStep as NavigateToActionDescriptor) != null;
            }
        }
        public BitmapSource ResultGlyph
        {
            get { return _resultGlyph; }
            set
            {
                if (_resultGlyph != value)
                {
                    _resultGlyph = value;
                    OnPropertyChanged("ResultGlyph");
                }
            }
        }
        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                if (_errorText != value)
                {
                    _errorText = value;
                    OnPropertyChanged("ErrorText");
                }
            }
        }
        public ICustomEditor CustomEditor
        {
            get
            {
                return _customEditor;
            }
            set
            {
                if (_customEditor != value)
                {
                    _customEditor = value;
                    OnPropertyChanged("CustomEditor");
                }
            }
        }
        public AutomationStepResult Result { get; set; }
        public int Order
        {
            get
            {
                _currentOrder = GetHierarchicalOrder();
                return _currentOrder;
            }
            // The assigned value is ignored; setting this only raises a notification so bindings
            // recompute the number.
            set
            {
                OnPropertyChanged("Order");
            }
        }
        public bool BreakOnExecution
        {
            get
            {
				if (IsEmptyStep)
					return false;
                return _step.BreakOnExecution;
            }
            set
            {
                if (_step.BreakOnExecution != value)
                {
                    _step.BreakOnExecution = value;

                    //We want to break either on whole logical block, or just
                    //the locical primary branch
                    List<StepViewModel> steps = new List<StepViewModel>();
                    // The flag lives on the shared step. Every view model of the same logic block
                    // raises the notification, so all branch rows show the new state.
                    if (StepViewModelType == StepViewModelType.Standard)
                    {
                        steps.Add(this);
                    }
                    else if (StepViewModelType == StepViewModelType.PrimaryBranch)
                    {
                        steps.Add(this);
                        steps.AddRange(DependentBranches.Values);
                    }
                    else
                    {
                        // A dependent branch gathers the primary and all of the primary's
                        // dependents, which includes this instance.
                        steps.Add(PrimaryBranch);
                        steps.AddRange(PrimaryBranch.DependentBranches.Values);
                    }

                    steps.ForEach(s => s.OnPropertyChanged("BreakOnExecution"));
                    
                    if (value)
                        Telerik.TestStudio.Analytics.MetricsMap.SetFeatureUseOption("GeneralUsesBP");
                }
            }
        }
        public bool Enabled
        {
            get
            {
				if (IsEmptyStep)
					return false;
                return _step.Enabled;
            }
            set
            {
				// The placeholder row ignores writes, and an unchanged value raises no
				// notification.
				if (!IsEmptyStep && _step.Enabled != value)
                {
                    _step.Enabled = value;
                    OnPropertyChanged("Enabled");

                    if (value)
                        Telerik.TestStudio.Analytics.MetricsMap.SetFeatureUseOption("GeneralUsesEnableStep");
                }
            }
        }

        public bool ContinueOnFailure
        {
            get
            {
				if (IsEmptyStep)
					return false;
                return _step.ContinueOnFailure;
            }
            set
            {
                if (_step.ContinueOnFailure != value)
                {
                    _step.ContinueOnFailure = value;
                    OnPropertyChanged("ContinueOnFailure");

                    if (value)
                        Telerik.TestStudio.Analytics.MetricsMap.SetFeatureUseOption("GeneralUsesContinueOnFailure");
                }
            }
        }
        public byte[] AssociateVerificationGlyph
        {
            get
            {
                // The logical-context mark takes priority over the verification mark.
                if (IsLogicalContext)
                    return logicalcontext;
                if (AutomationStep != null && AutomationStep.AutoStep is VerificationDescriptor)
                    return changeverification;
                return null;
            }
            set
            {
                OnPropertyChanged("AssociateVerificationGlyph");
            }
        }
        public Cursor AssociateVerificationCursor
        {
            get
            {
                // The hand cursor and the "Select this Verification" tooltip below go together:
                // both show only when the wrapped descriptor is a verification.
                if (AutomationStep == null)
                    return Cursors.Arrow;
                if (!(AutomationStep.AutoStep is VerificationDescriptor))
                    return Cursors.Arrow;
                return Cursors.Hand;
            }
        }
        public string AssociateVerificationTooltip
        {
            get
            {
                if (AutomationStep == null)
                    return string.Empty;
                if (!(AutomationStep.AutoStep is VerificationDescriptor))
                    return "Choose Verification";
                return "Select this Verification";
            }
        }
        public bool IsLogicalContext { get; set; }
        public byte[] TypeGlyph
        {
            get
            {
				if(IsEmptyStep)
					return manual;

                // A coded step gets the coded glyph whatever its descriptor type, because state is
                // checked before the type switch.
                if (_step.StepState == AutomationStepState.Coded)
                {
                    return coded;
                }
                switch (_step.AutoStep.StepType)
                {
                    case AutomationDescriptorType.Verification:
                        return verification;
                    case AutomationDescriptorType.Wait:
                        return wait;
                    case AutomationDescriptorType.Extraction:
                        return extraction;
                    case AutomationDescriptorType.Logical:
                        LogicalDescriptor logicalStep = _step.AutoStep as LogicalDescriptor;
                            // A logic block without a verification shows the error glyph.
                            if (logicalStep.Verification == null)
                                return error;

                            // The while-loop test runs before the general loop test, so a
                            // descriptor that matches both gets the while-loop glyph.
                            if (logicalStep is WhileLoopLogicalDescriptor)
                                return whileloop;
                            else if (logicalStep is LoopLogicalDescriptor)
                                return forloop;                            

                            return ifthenelse;
                    case AutomationDescriptorType.Action:
                        if (_step.AutoStep is CommentActionDescriptor)
                            return comment;
                        if (_step.AutoStep is ManualStepActionDescriptor)
							return manual;
                        return action;
                    default:
                        return action;
                }
            }
            set
            {
                // Setting any value, including null as UpdateDescription does, only makes bindings
                // re-read the computed glyph.
                OnPropertyChanged("TypeGlyph");
            }
        }
        /// <summary>
        /// The 'friendly' description
        /// </summary>
        public string Description
        {
            get
            {
                if (IsEmptyStep)
                    return "Click to add a manual step";
                // A custom description, when set, overrides the generated one.
                return CustomDescription ?? _description;
            }
            set
            {
                if (IsEmptyStep)
                    return;
                if (_description != value)
                {
                    _description = value;
                    // Only a standard step writes its text back to the step. Branch text is built
                    // from the branch's format string and exists only in this view model.
                    if (_type == StepViewModelType.Standard)
                        _step.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        public string CustomDescription
        {
            get
            {
                if (IsEmptyStep)
                    return string.Empty;
                LogicalDescriptor logicalStep = _step.AutoStep as LogicalDescriptor;
                // For a logic block branch, the custom text is stored on the branch data, so each
                // branch of the block keeps its own.
                if (_branchData != null && logicalStep != null)
                {
                    return _branchData.CustomDescription;
                }
                return _step.CustomDescription;
            }
            set
            {
                if (IsEmptyStep)
                    return;
                SetCustomDescription(value, true);
            }
        }
        /// <summary>
        /// Gets or sets the description so that it removes the CUSTOM suffix
        /// that adds BOLD
        /// </summary>
        public string TemplateDescription
        {
            get
            {
                if (IsEmptyStep)
                    return Description;
                // Manual steps edit their main description directly; all other steps edit the
                // custom override, leaving the generated text as it is.
                if (AutomationStep.AutoStep is ManualStepActionDescriptor)
                    return Description;
                return CustomDescription;
            }
            set
            {
                if (IsEmptyStep)
                    return;
                if (AutomationStep.AutoStep is ManualStepActionDescriptor)
                    Description = value;
                else
                    CustomDescription = value;
            }
        }

        /// <summary>
        /// Get the current order without calculating it
        /// </summary>
        public int CurrentOrder
        {
            get
            {
                return _currentOrder;
            }
        }

        /// <summary>
        /// Get the type of this step view model, standard step, a dependent branch
        /// or a primary branch. Dependent and primary branches are use used for logic blocks.
        /// </summary>
        public StepViewModelType StepViewModelType
        {
            get
            {
                return _type;
            }
        }
        public Dictionary<LogicalBranchData, StepViewModel> DependentBranches
        {
            get
            {
                return _dependentBranches;
            }
        }
        public StepViewModel PrimaryBranch
        {
            get
            {
                return _primaryBranch;
            }
        }
        public LogicalBranchData BranchData
        {
            get
            {
                return _branchData;
            }
        }
        public ListViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                if (_items != value)
                {
                    _items = value;
                    OnPropertyChanged("Items");
                }
            }
        }
        /// <summary>
        /// The automation step poco this control wraps
        /// </summary>
        public AutomationStepBase AutomationStep
        {
            get
            {
                return _step;
            }
        }
        public ListViewModel Container
        {
            get
            {
                return _container;
            }
            internal set
            {
                _container = value;
            }
        }

        /// <summary>
        /// Whether this item has been cut into the clipboard
        /// </summary>
        public bool HasBeenCut
        {
            get { return _hasBeenCut; }
            set
            {
                if (_hasBeenCut != value)
                {
                    _hasBeenCut = value;
                    OnPropertyChanged("HasBeenCut");
                }
            }
        }

        public bool CanChangeVerification
        {
            get
            {
                if (!canChangeVerification.HasValue)
                {
                    // Cached after the first read. True only for a primary branch whose logical
                    // descriptor allows the user to edit the verification.
                    canChangeVerification = StepViewModelType == StepViewModelType.PrimaryBranch &&
                          (AutomationStep.AutoStep as LogicalDescriptor).UserEditableVerification;
                }
                return canChangeVerification.Value;
            }
        }

        public bool CanRemoveDescription
        {
            get
            {
                if (!canRemoveDescription.HasValue)
                {
                    // True when a custom override exists, so the UI can offer to remove it;
                    // SetCustomDescription clears the cache.
                    canRemoveDescription = !string.IsNullOrEmpty(CustomDescription);
                }
                return canRemoveDescription.Value;
            }
        }
        #endregion

        #region Methods

        public void ReloadImage()
        {
            // Clearing the cache makes the next read of Source rebuild the image from the step.
            _source = null;
            OnPropertyChanged("Source");
        }

        public int GetHierarchicalOrder()
        {
            // The number is the zero-based index, plus the parent row's own number, plus the
            // descendants of every earlier sibling, plus one. Example: the parent is step 3, this
            // row is at index 2, and the sibling at index 0 has 4 children. The result is 2 + 3 +
            // 4 + 1 = 10.
            int idx = _container.IndexOf(this) ;

            if (_container.Parent != null)
            {
                // The recursion climbs one container level for each ancestor and stops at a
                // container with no parent.
                idx += _container.Parent.GetHierarchicalOrder();
            }

            for (int i = 0; i < _container.IndexOf(this); i++)
            {
                StepViewModel sm = _container[i];
                if (sm.Items != null)
                {
                    // Earlier siblings with child lists push this row's number past all of their
                    // nested rows.
                    idx += sm.Items.TotalNumberChildren;
                }
            }

            return idx + 1;
        }

        public void UpdateDescription()
        {
            if (StepViewModelType == StepViewModelType.Standard)
            {
                // Re-reads the step's text. If writing it back raises another step change, the
                // equality check in the Description setter stops the second pass from writing
                // again.
                Description = _step.Description;
            }
            else if (StepViewModelType == StepViewModelType.PrimaryBranch)
            {
                LogicalDescriptor logical = _step.AutoStep as LogicalDescriptor;
                // Branches are sorted by Order, and the first one supplies the primary row's
                // format string, so this assumes at least one branch.
                var sorted = logical.Branches.Values.OrderBy(w => w.Order);
                LogicalBranchData first = sorted.First();

                string content = GetLogicalVerificationDescription(logical);
                Description = string.Format(
                    first.Description,
                    content);
                // Assigning null only refreshes the glyph, for example to or from the error glyph
                // when the verification appears or goes away.
                TypeGlyph = null;
                foreach (var item in DependentBranches)
                {
                    // Each dependent branch is formatted with its own key's format string but the
                    // same verification text.
                    item.Value.Description = string.Format(item.Key.Description, content);
                    item.Value.TypeGlyph = null;
                }
            }
        }

        public bool IsParentInList(IList<StepViewModel> list)
        {
            if (Container.Parent != null)
            {
                if (list.Contains(Container.Parent))
                    return true;
                return Container.Parent.IsParentInList(list);
            }
            return false;
        }

        private string GetLogicalVerificationDescription(LogicalDescriptor logical)
        {
            string content;
            if (logical.Verification != null)
            {
                // When data bindings exist, each bound expression is appended in brackets. With
                // expressions A and B, the text reads "<friendly> - DataDriven: [A][B]".
                if (logical.Verification.DataBindingExpressions.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string prop in logical.Verification.DataBindingExpressions.Values)
                    {
                        sb.Append(string.Format("[{0}]", prop));
                    }

                    content = logical.Verification.FriendlyDescription
                         + " - DataDriven: " + sb.ToString();
                }
                else
                    content = logical.Verification.FriendlyDescription;
            }
            else
                content = "...";
            return content;
        }

        public void SetLogicalVerification(VerificationDescriptor verification)
        {
            // Assumes the wrapped descriptor is logical; the order below keeps the event wiring on
            // whichever verification is current.
            LogicalDescriptor logical = AutomationStep.AutoStep as LogicalDescriptor;
            if (logical.Verification != null)
            {
                logical.Verification.PropertyChanged -= OnLogicalVerificationStepPropertyChanged;
            }

            //release old elements
            foreach (ElementDescriptor item in logical.ElementDescriptors.Values)
            {
                // The element descriptors used by the old verification are removed from the
                // project before the new one replaces it.
                AutomationStep.OwnerTest.Project.Elements.Remove(item);
            }

            //set the owner of the verification to the step
            if (verification != null)
                verification.OwnerStep = AutomationStep;

            logical.Verification = verification;

            if (logical.Verification != null)
            {
                logical.Verification.PropertyChanged += OnLogicalVerificationStepPropertyChanged;

            }

            // Raises the notification so bindings re-check whether a custom editor can be built
            // for the new verification.
            CanLoadCustomEditor = false;
            // Merges element descriptors for the step again once the new verification is in place.
            Orchestrator.Current.SmartMergeElements(AutomationStep as AutomationStep, false);
        }
        #endregion

        #region Private Methods

        internal void SetCustomDescription(string custom, bool duplicateCheck)
        {
            LogicalDescriptor logical = _step.AutoStep as LogicalDescriptor;

            if (_branchData != null && logical != null)
            {
                // When duplicate checking is on and the text equals the generated description, the
                // override is cleared so the generated text shows instead of a copy of it.
                if (duplicateCheck && custom == _description)
                {
                    _branchData.CustomDescription = null;
                    OnPropertyChanged("CustomDescription");
                    // On the branch path, both clearing and changing the override mark the owning
                    // test dirty; the standard-step path below only raises notifications.
                    _step.OwnerTest.SetTestDirty();
                }
                else if (_branchData.CustomDescription != custom)
                {
                    _branchData.CustomDescription = custom;
                    OnPropertyChanged("CustomDescription");
                    OnPropertyChanged("Description");
                    _step.OwnerTest.SetTestDirty();
                }
            }
            else
            {
                if (duplicateCheck && custom == _description)
                {
                    _step.CustomDescription = null;
                    OnPropertyChanged("CustomDescription");
                    OnPropertyChanged("Description");
                }
                else if (_step.CustomDescription != custom)
                {
                    _step.CustomDescription = custom;
                    OnPropertyChanged("CustomDescription");
                    OnPropertyChanged("Description");
                }
            }

            // The cache is cleared because the override may have been added or removed.
            canRemoveDescription = null;
            OnPropertyChanged("CanRemoveDescription");
        }

        void OnStepPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
            UpdateDescription();
        }

        void OnLogicalVerificationStepPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AutomationDescriptor descriptor = sender as AutomationDescriptor;
            // Any change to the verification marks its owning test dirty.
            descriptor.OwnerTest.SetTestDirty();
            //Verification step changed, if it's the data bound indication, show
            //it in the description
            if (e.PropertyName == "DataBindingExpressions")
                UpdateDescription();
        }

        #endregion

        public void Dispose()
        {
            // Detaches both handlers attached by the constructor or SetLogicalVerification, so the
            // step and its verification no longer call into this instance.
            if (_step != null)
            {
                _step.PropertyChanged -= OnStepPropertyChanged;
            }
            AutomationStepBase st = AutomationStep;
            if (st != null)
            {
                LogicalDescriptor logical = st.AutoStep as LogicalDescriptor;
                if (logical != null && logical.Verification != null)
                {
                    logical.Verification.PropertyChanged -=
                        OnLogicalVerificationStepPropertyChanged;
                }
            }
        }
    }

    public class BooleanToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Created on first access to Instance and then reused.
        /// </summary>
        static BooleanToVisibilityConverter _instance;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null passes through unchanged; any other value must be a boolean, since the cast
            // throws otherwise. False collapses the element, so it takes no layout space.
            if (value == null)
                return null;
            return (bool)value == true ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: converting back always throws.
            throw new NotSupportedException();
        }

        public static BooleanToVisibilityConverter Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new BooleanToVisibilityConverter();
                return _instance;
            }
        }
    }
}
