namespace ArtOfTest.Common.Design.ProjectModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Text.RegularExpressions;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;

    /// <summary>
    /// This is used to represent an automation step programmatically.
    /// This can be converted back at design time to the original step (Automation Step) descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [DebuggerDisplay("{Description}")]
    public class AutomationStepBase : INotifyPropertyChanged, IExtensibleDataObject
    {
        #region Fields

        /// <summary>
        /// Field initializers like this and _order = -1 only apply to newly constructed steps;
        /// data-contract deserialization runs no constructor or initializer, so loaded steps take
        /// these values from the data.
        /// </summary>
        [DataMember(Name = "Enabled")]
        private bool _enabled = true;
        [DataMember(Name = "Runtime ID")]
        private Guid _runTimeId;
        [DataMember(Name = "Description")]
        private string _description;
        [DataMember(Name = "CustomDescription")]
        private string _customDescription;
        /// <summary>
        /// -1 marks a step with no position yet. The Order setter acts only when the value differs,
        /// so assigning -1 to a new step does nothing.
        /// </summary>
        [DataMember(Name = "Order")]
        private int _order = -1;
        [DataMember(Name = "Step")]
        private AutomationDescriptor _autoStep;
        [DataMember(Name = "Id")]
        private string _id;
        [DataMember(Name = "StepState")]
        private AutomationStepState _state;
        [DataMember(Name = "ContinueOnFailure")]
        private bool _continueOnFailure;
        [DataMember(Name = "StepImageKey")]
        private string _stepImageKey;

        /// <summary>
        /// Not a data member, so data-contract loading leaves this null. OnDeserialized only passes
        /// it to the descriptor when something did restore it.
        /// </summary>
        private Test _ownerTest;
        private bool _breakOnExecution;

        /// <summary>
        /// Matches "[label] : text" and captures the text after the colon. For example, "[Action
        /// Mouse Click] : Click on Button MyClickableButton" captures "Click on Button
        /// MyClickableButton".
        /// </summary>
        private static Regex functionDescription = new Regex(@"^\[[^\]]+\]\s:\s(.+)$", RegexOptions.Compiled);

        [DataMember(Name = "QcId")]
        private int qcId;
        [DataMember(Name = "QcVersionStamp")]
        private int qcVersionStamp;

        /// <summary>
        /// When false, OnPropertyChanged raises nothing even with subscribers. OnDeserializing sets
        /// it back to true.
        /// </summary>
        protected bool m_invokePropertyChangedEvent;

        /// <summary>
        /// Holds members the data-contract serializer did not recognise, so they can be written
        /// back out. It is kept out of binary serialization.
        /// </summary>
        [NonSerialized]
        ExtensionDataObject _extensionDataObject;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public AutomationStepBase()
        {
            // Id starts as empty rather than null, so the Id setter's comparison sees a value.
            _id = string.Empty;
            m_invokePropertyChangedEvent = true;
            _stepImageKey = string.Empty;
        }

        /// <summary>
        /// Creates a step for the given descriptor, description and owner test.
        /// </summary>
        public AutomationStepBase(AutomationDescriptor autoStep, string description, Test test)
            : this()
        {
            _description = description;
            _autoStep = autoStep;
            // Default key; the four-argument constructor overwrites it afterwards.
            _stepImageKey = "Generic";
            // Must follow the _autoStep assignment, because the OwnerTest setter only pushes the
            // owner into a descriptor that is already attached.
            OwnerTest = test;
            // From here on, any descriptor change is forwarded and rebuilds the description.
            HookDescriptorPropertyChangedEvent();
        }

        /// <summary>
        /// Creates a step for the given descriptor, description, owner test and image key.
        /// </summary>
        public AutomationStepBase(AutomationDescriptor autoStep, string description, Test test, string imageKey)
            : this(autoStep, description, test)
        {
            _stepImageKey = imageKey;
        }

        /// <summary>
        /// Used during deserialization from backwards compatible data.
        /// Not part of public API.
        /// </summary>
        /// <param name="data"></param>
        internal AutomationStepBase(BackwardsCompatibility.BackwardsCompatibleAutomationStepData data)
            : this(data.Step, data.Description, null, data.StepImageKey)
        {
            // These go through the setters, so Order reaches the descriptor and Enabled cascades
            // into logical branches. The owner is null here, so the test-path order update is
            // skipped.
            ContinueOnFailure = data.ContinueOnFailure;
            Enabled = data.Enabled;
            Id = data.Id;
            Order = data.Order;
            StepState = data.StepState;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Empty hook for derived steps to override.
        /// </summary>
        internal virtual void DecrementReference() { }

        /// <summary>
        /// Notifies the step that an element referenced by 
        /// one of its descriptors was renamed. This will update
        /// the nice friendly descriptor text accordingly.
        /// </summary>
        /// <param name="newDescriptor"></param>
        public void NotifyElementNameChange(ElementDescriptor newDescriptor)
        {
            foreach (ElementDescriptor element in _autoStep.ElementDescriptors.Values)
            {
                // Casting to object forces a reference comparison that bypasses any == overload.
                // Only the exact renamed instance counts, and the loop keeps going if it appears
                // under several keys.
                if ((object)element == (object)newDescriptor)
                {
                    _autoStep.NotifyElementNameChange(newDescriptor);
                    // Writes the field directly, so only "Descriptors" is notified, not
                    // "Description". Any data-driven suffix is dropped until the next refresh.
                    _description = _autoStep.FriendlyDescription;

                    OnPropertyChanged("Descriptors");
                }
            }
        }

        /// <summary>
        /// Refreshes the description of this step.
        /// Useful after data binding has occured so that
        /// the description reflects the dynamic data.
        /// </summary>
        public void RefreshDescription()
        {
            // Coded steps keep their description untouched and raise no notification.
            if (_state != AutomationStepState.Coded)
            {
                if (_autoStep.DataBindingExpressions.Count > 0)
                {
                    // For example, friendly text "Click on Button btn1" bound to one expression
                    // "Col1" gives "Click on Button btn1 - DataDriven: [Col1]".
                    _description = _autoStep.FriendlyDescription + " - DataDriven: " + GetDataBindingFriendlyDescription();
                }
                else
                {
                    _description = _autoStep.CustomOrFriendlyDescription;
                }

                OnPropertyChanged("Description");
                OnPropertyChanged("CustomOrNormalDescription");
            }
        }

        #endregion Methods

        #region Data members
        /// <summary>
        /// The backing delegate is excluded from binary serialization so subscribers are not saved
        /// with the step. OnDeserialized re-hooks the descriptor.
        /// </summary>
        [field:NonSerialized()]
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Both a subscriber and the enabling flag are required.
            if (this.PropertyChanged != null && m_invokePropertyChangedEvent)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion Data members

        #region Properties

        /// <summary>
        ///	A temporary variable used for comparisons
        /// </summary>
        public System.Guid Guid { get; set; }

        /// <summary>
        /// A temporary property to hold the logical order of
        /// of this step within its container.
        /// </summary>
        public int ParsedStepIdx { get; set; }

        /// <summary>
        /// Gets or sets the owner of test of this step.
        /// </summary>
        public Test OwnerTest
        {
            get { return _ownerTest; }
            set
            {
                _ownerTest = value;
                // The descriptor gets the owner and a back reference to this step only if it is
                // already attached.
                if (_autoStep != null)
                {
                    _autoStep.OwnerTest = _ownerTest;
                    _autoStep.OwnerStep = this;
                }
            }
        }

        /// <summary>
        /// Gets or sets an integer representing the order of execution of this step relative
        /// to other steps within the same test node.
        /// </summary>
        public int Order
        {
            get
            {
                return _order;
            }

            set
            {
                // The descriptor and test references are updated only on a real change.
                if (_order != value)
                {
                    _order = value;
                    this.UpdateDescriptorAutomationStepOrder(value);

                    if (OwnerTest != null)
                    {
                        // Test-as-step references are keyed by RunTimeId, and reading it may
                        // generate a new Guid first.
                        OwnerTest.GetFullPath().UpdateTestAsStepReferencesStepOrder(RunTimeId, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether this automation step is enabled.
        /// Elements marked as 'disabled' will not execute at run time.
        /// Note: this applies to any automation step, including logical steps. AKA, if the LogicalDescriptor is disabled all branches within that descriptor will be ignored during execution.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Only the notification depends on a change. The cascade below runs on every
                // assignment, so repeating the same value re-applies it to all nested steps.
                if (_enabled != value)
                {
                    _enabled = value;
                    OnPropertyChanged("Enabled");
                }

                //lets see if this is a logicalDescriptor...if so then go down the rest of the tree
                LogicalDescriptor descriptor = _autoStep as LogicalDescriptor;
                if(descriptor != null)
                {
                    foreach (LogicalBranchData branch in descriptor.Branches.Values)
                    {
                        foreach (AutomationStepBase step in branch.StepList)
                        {
                            // This is recursive: each child cascades into its own logical
                            // descriptor.
                            step.Enabled = value;
                        }
                    }
                }
             }
        }

        /// <summary>
        /// Gets or sets a string value containing the translated and friendly
        /// description of this automation step.
        /// Eg: "Click on Button btn1.".
        /// </summary>
        public string Description
        {
            get
            {
                //If this is a coded step or empty, refresh it, otherwise
                //there is no point in regenerating the same description.
                if (string.IsNullOrEmpty(_description))
                {
                    // Lazy rebuild when the description is null or empty. This raises
                    // "Description" from inside the getter, and for a coded step it leaves the
                    // value as it was.
                    RefreshDescription();
                }

                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                    // CustomOrNormalDescription depends on both fields, so it is notified whenever
                    // either one changes.
                    OnPropertyChanged("CustomOrNormalDescription");
                }
            }
        }

        /// <summary>
        /// Gets or sets a string value contiang a description entered or changed by the user.
        /// </summary>
        public string CustomDescription
        {
            get
            {
                return _customDescription;
            }

            set
            {
                if (_customDescription != value)
                {
                    _customDescription = value;
                    OnPropertyChanged("CustomDescription");
                    OnPropertyChanged("CustomOrNormalDescription");
                }
            }
        }

        /// <summary>
        /// Gets the description that will be shown in the UI.
        /// If a custom description exists, it is returned otherwise
        /// go the "friendly" (default) description outlining what an 
        /// automation step does.
        /// </summary>
        public string CustomOrNormalDescription
        {
            get
            {
                // An empty custom description counts as absent.
                if (!string.IsNullOrEmpty(_customDescription))
                {
                    return _customDescription;
                }

                // Reads the field rather than the property, so there is no lazy refresh and the
                // result can be null.
                return _description;
            }
        }

        /// <summary>
        /// Returns true if the string is in the old descriptor format from prior to 8/2008.
        /// Example: [Action Mouse Click] : Click on Button MyClickableButton
        /// </summary>
        /// <returns></returns>
        public bool IsDescriptionInOldFormat(bool applyFix)
        {
            // Going through the property can trigger a description refresh before matching.
            Match old = functionDescription.Match(Description);

            if (applyFix)
            {
                if (old.Success && old.Groups.Count > 1)
                {
                    // Uses the setter, so the change notifications fire.
                    this.Description = old.Groups[1].Value;
                }
            }

            // Reports the format as it was before any rewrite.
            return old.Success;
        }

        /// <summary>
        /// Gets or Sets the underlying <typeref cref="AutomationDescriptor"/>
        /// which the current step is attached.
        /// </summary>
        public AutomationDescriptor AutoStep
        {
            get
            {
                return _autoStep;
            }
            set
            {
                // Subscribes to the new descriptor but does not pass it the owner test; the
                // OwnerTest setter does that.
                _autoStep = value;
                HookDescriptorPropertyChangedEvent();

                OnPropertyChanged("AutoStep");
            }
        }

        /// <summary>
        /// Gets or sets a unique identifier for this step.
        /// </summary>
        public string Id
        {
            get
            {
                return this._id;
            }
            set
            {
                if (_id != value)
                {
                    this._id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// Gets or sets the <typeref cref="AutomationStepState"/> state
        /// of this automation step.
        /// </summary>
        public AutomationStepState StepState
        {
            get
            {
                return this._state;
            }
            set
            {
                // Raises no notification and does not refresh the description.
                this._state = value;
            }
        }

        /// <summary>
        /// Gets or sets a string value containing the image key for his step.
        /// Image key will reference an icon registered with an extension.
        /// </summary>
        public string StepImageKey
        {
            get
            {
                return this._stepImageKey;
            }
            set
            {
                this._stepImageKey = value;
            }
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether an automation
        /// step execution should continue if an error is generated.
        /// </summary>
        public bool ContinueOnFailure
        {
            get
            {
                return this._continueOnFailure;
            }
            set
            {
                if (this._continueOnFailure != value)
                {
                    this._continueOnFailure = value;
                    OnPropertyChanged("ContinueOnFailure");
                }
            }
        }

        /// <summary>
        /// Always written as 200. The empty private setter lets data-contract loading accept the
        /// member and discard the stored value.
        /// </summary>
        [DataMember(Name = "Version")]
        internal int Version
        {
            get { return 200; }
            private set { }
        }

        /// <summary>
        /// Gets or sets a Boolean value indicating whether execution breaks at this step.
        /// </summary>
        public bool BreakOnExecution
        {
            get
            {
                return _breakOnExecution;
            }
            set
            {
                _breakOnExecution = value;
            }
        }

        /// <summary>
        /// Gets or sets an unique id for this step.
        /// </summary>
        public Guid RunTimeId
        {
            get
            {
                // Creates a new ID if this is null or ID was never deserialized.
                //*************
                // Note: this is typically not null when copy/pasting an element.
                //*************
                if (_runTimeId == Guid.Empty)
                {
                    // Reading the id is never Empty afterwards; the first read creates one and
                    // also pushes it to the descriptor.
                    _runTimeId = Guid.NewGuid();
                    this.UpdateDescriptorAutomationStepId(_runTimeId);
                }

                return _runTimeId;
            }
            set
            {
                if (_runTimeId != value)
                {
                    // The descriptor is updated before the field. Assigning Guid.Empty causes a
                    // fresh id on the next read.
                    this.UpdateDescriptorAutomationStepId(value);
                    this._runTimeId = value;
                }
            }
        }

        /// <summary>
        /// Gets a hash code for this step. Used for comparisons.
        /// </summary>
        public int HashCode
        {
            get
            {
                // Two steps on the same descriptor differ by Order. The sum wraps in the default
                // unchecked context rather than throwing.
                return this.AutoStep.GetHashCode() + Order;
            }
        }

        #endregion Properties

        #region Event Handlers

        private void HookDescriptorPropertyChangedEvent()
        {
            if (_autoStep != null)
            {
                _autoStep.PropertyChanged += _autoStep_PropertyChanged;
            }
        }

        private void _autoStep_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Forwards the descriptor's property name first, then rebuilds this step's
            // description.
            OnPropertyChanged(e.PropertyName);
            RefreshDescription();
        }

        #endregion Event Handlers
        
        #region Private methods

        private string GetDataBindingFriendlyDescription()
        {
            StringBuilder sb = new StringBuilder();

            // Bracket order follows the dictionary's enumeration order.
            foreach (string expr in _autoStep.DataBindingExpressions.Values)
            {
                sb.Append(string.Format(CultureInfo.InvariantCulture, "[{0}]", expr));
            }

            return sb.ToString();
        }

        #endregion Private methods

        #region IExtensibleDataObject Members

        public ExtensionDataObject ExtensionData
        {
            get { return _extensionDataObject; }
            set { _extensionDataObject = value; }
        }

        #endregion

        #region Serialization Events


        [OnDeserialized]
        void OnDeserialized(StreamingContext c)
        {
            m_invokePropertyChangedEvent = true;
            // Handler subscriptions are not serialized, so the descriptor must be hooked again
            // after loading.
            HookDescriptorPropertyChangedEvent();

            // An owner the descriptor already has is kept.
            if (_ownerTest != null && _autoStep != null && _autoStep.OwnerTest == null)
            {
                _autoStep.OwnerTest = _ownerTest;
            }

            // If descriptor is null, then chances are a 3rd party extension is not installed that
            // generated this step. In such case, thow an user-friendly error to indicate that and that
            // it cannot be loaded.
            if (_autoStep == null)
            {
                // The message reads only fields, so building it cannot trigger a refresh against
                // the missing descriptor.
                throw new SerializationException(string.Format("The step '{0}' could not be loaded.",
                    this.CustomOrNormalDescription));
            }
        }

        /// <summary>
        /// reset temp variables to default values.
        /// </summary>
        /// <param name="sc"></param>
        [OnDeserializing]
        void OnDeserializing(StreamingContext sc)
        {
            // No constructor runs during data-contract deserialization, so the constructor
            // defaults are re-established here.
            _id = string.Empty;
            // Without this the flag would be false after loading, and no change notifications
            // would fire.
            m_invokePropertyChangedEvent = true;
        }

        #endregion Serialization Events

        /// <summary>
        /// Gets or set the QC id for this step.
        /// </summary>
        public int QcId
        {
            get
            {
                return qcId;
            }
            set
            {
                // Raises no change notification.
                qcId = value;
            }
        }

        /// <summary>
        /// Used to keep track of changes for QC based testing
        /// </summary>
        public int QcVersionStamp
        {
            get
            {
                return qcVersionStamp;
            }
            set
            {
                qcVersionStamp = value;
            }
        }
    }
}
