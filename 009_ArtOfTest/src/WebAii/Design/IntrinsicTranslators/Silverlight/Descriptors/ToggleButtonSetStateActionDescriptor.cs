/*
 * Records and replays setting a Silverlight toggle button's checked state, either by assigning
 * IsChecked from a stored nullable bool or by clicking the button, optionally at an offset point.
 * The stored state is exposed as a three-valued ToggleButtonState, with null shown as
 * Indeterminate. It can be re-read from the live button 100 ms after construction on a thread-pool
 * thread. Execute replays the step against the live element, and ToCode emits the same action as
 * CodeDom statements into TestMethod; both branch first on SimulateRealUser and then on UseOffset
 * with Offset. Setters raise change notifications only when a value really changes, except Offset,
 * which raises one on every assignment.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using System.Threading;
using ArtOfTest.WebAii.Silverlight.UI;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Describes a toggle button state action
    /// </summary>
    [Serializable]
    [DataContract(Namespace= "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class ToggleButtonSetStateActionDescriptor : XamlActionDescriptor
    {
        /// <summary>
        /// State to apply: true is checked, false is unchecked, null is indeterminate.
        /// </summary>
        private bool? _state;
        private bool _useOffset;
        /// <summary>
        /// Click point; while it is assigned, its changes are observed through
        /// _offset_PropertyChanged.
        /// </summary>
        private ActionPoint _offset;

        public ToggleButtonSetStateActionDescriptor(FrameworkElement target, bool? state, bool recaptureState)
            : base(target)
        {
            this._state = state;
            // With recapture on, the passed state is only a first value, and the live button's
            // state replaces it after 100 ms.
            if (recaptureState)
            {
                // The handle is never signalled or kept, so the single callback fires on a
                // thread-pool thread when the 100 ms timeout elapses.
                AutoResetEvent wh = new AutoResetEvent(false);
                ThreadPool.RegisterWaitForSingleObject(wh, RecaptureState, target, 100, true);
            }
        }
        /// <summary>
        /// Constructor for a step that can click; UseOffset starts true exactly when a click offset
        /// is supplied.
        /// </summary>
        public ToggleButtonSetStateActionDescriptor(FrameworkElement target, bool? state, bool recaptureState,
            bool simulateClick, ActionPoint clickOffset)
            : this(target, state, recaptureState)
        {
            this.SimulateRealUser = simulateClick;
            this._useOffset = clickOffset != null;
            this._offset = clickOffset;
            // Hooks the ActionPoint so that edits inside it surface as Offset changes.
            if (_offset != null)
                _offset.PropertyChanged += new PropertyChangedEventHandler(_offset_PropertyChanged);
        }
        /// <summary>
        /// Compares nullable values, so null and false count as different: a recorded Indeterminate
        /// that is found Unchecked becomes false and raises ToggleButtonState.
        /// </summary>
        void RecaptureState(object data, bool timedOut)
        {
            var cb = ((FrameworkElement)data).As<ToggleButton>();
            try
            {
                bool? newState = cb.IsChecked;

                if (_state != newState )
                {
                    this._state = cb.IsChecked;
                    this.OnPropertyChanged("ToggleButtonState");
                }
            }
            catch (Exception)
            {
                // Any failure while reading the button is reported in a warning dialog instead of
                // being rethrown, and _state keeps its old value.
                ArtOfTest.Common.Design.UI.MessageBoxes.ShowWarningDialog(
                    "Unable to recapture toggle button state", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
        /// <summary>
        /// A simple friendly name for the current element, this will return a string in the following format: "Action or condition to perform on element".
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // A click step reads "Click on X"; a set step shows the state's enum name, e.g.
                // "Set X state to Checked".
                if (SimulateRealUser)
                    return String.Format("Click on {0}", PrimaryTarget.FindExpressionInfo.FriendlyName);
                else return string.Format("Set {0} state to {1}", ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                    ToggleButtonState);
            }
        }
        #region Offset support
        /// <summary>
        /// Whether to use an offset for the click or not
        /// </summary>
        [Category("Behavior")]
        [Description("Whether to click at a specific point within the target element or the center of the element")]
        [DataMember(Name = "UseOffset")]
        public bool UseOffset
        {
            get
            {
                return _useOffset;
            }
            set
            {
                if (_useOffset != value)
                {
                    _useOffset = value;
                    OnPropertyChanged("UseOffset");
                }
            }
        }

        /// <summary>
        /// Offset From Bookmark
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "Offset")]
        [Editor(typeof(UI.TypeEditors.ActionPointEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public ActionPoint Offset
        {
            get { return _offset; }
            set
            {
                // Detaches from the old ActionPoint before replacing it, so it stops raising
                // Offset changes here; Offset is raised on every assignment, even of the same
                // instance.
                if (_offset != null)
                    _offset.PropertyChanged -= new PropertyChangedEventHandler(_offset_PropertyChanged);

                _offset = value;
                if (_offset != null)
                    _offset.PropertyChanged += new PropertyChangedEventHandler(_offset_PropertyChanged);

                OnPropertyChanged("Offset");
            }
        }

        /// <summary>
        /// Relays changes inside the ActionPoint as a change of Offset itself.
        /// </summary>
        void _offset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Offset");
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the state of the toggle button
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public ToggleButtonState ToggleButtonState
        {
            get
            {
                // Maps null to Indeterminate, false to Unchecked and true to Checked.
                if (_state == null)
                    return ToggleButtonState.Indeterminate;
                switch (_state)
                {
                    case false:
                        return ToggleButtonState.Unchecked;
                    case true:
                        return ToggleButtonState.Checked;
                }
                throw new InvalidOperationException();

            }
            set
            {
                // Tracks whether the stored value really changes. With _state null, setting
                // Checked flags a change and stores true; setting Checked again stores true but
                // raises nothing. An enum value outside the three cases leaves _state untouched
                // and raises nothing.
                bool change = false;
                switch (value)
                {
                    case ToggleButtonState.Indeterminate:
                        // New value is null, so if current value is not null, do change.
                        if (_state != null) change = true;
                        _state = null;
                        break;
                    case ToggleButtonState.Checked:
                        // New value is true, so if current value is not true, do change.
                        if (_state == null || _state == false) change = true;
                        _state = true;
                        break;
                    case ToggleButtonState.Unchecked:
                        // New value is false, so if current value is not false, do change.
                        if (_state == null || _state == true) change = true;
                        _state = false;
                        break;

                }
                if (change)
                    OnPropertyChanged("ToggleButtonState");
            }
        }

        /// <summary>
        /// Gets or sets the simulate real click
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [System.Runtime.Serialization.DataMember(Name = "SimulateRealClick", IsRequired = false, EmitDefaultValue = false)]
        [Browsable(false)]
        [Obsolete("Use SimulateRealUser instead",false)]
        [Description("Whether to simulate a real mouse click on the button rather than setting its state programmatically")]
        public bool SimulateRealClick
        {
            // Alias of SimulateRealUser under the serialized name SimulateRealClick; with
            // EmitDefaultValue false, a false value is left out when serializing.
            get { return SimulateRealUser; }
            set
            {
                if (SimulateRealUser != value)
                {
                    SimulateRealUser = value;
                    OnPropertyChanged("SimulateRealClick");
                }
            }
        }

        #endregion

        /// <summary>
        /// Executes the live action/condition evaluation on the current Element and its corresponding WebAii.
        /// This method is meant to be used only in recorders, or actions movers in the designer.       
        /// </summary>
        public override void Execute(SilverlightApp hostApp)
        {
            // Click mode sends a real click and doesn't use _state.
            if (SimulateRealUser)
            {
                var targetElement = ((FrameworkElement)Targets[PrimaryTargetKey]);

                // UseOffset without an ActionPoint falls back to a click at the centre.
                if (_useOffset && _offset != null)
                {
                    System.Drawing.Point offset = _offset.Target;

                    // If user has specified percent, do the translation here.
                    if (_offset.ClickUnitType == ArtOfTest.Common.ActionPointUnitType.Percentage)
                    {
                        // A percentage offset is turned into a point using the element's on-screen
                        // rectangle, rounded to whole pixels.
                        offset = IntrinsicTranslators.Descriptors.DesktopActionDescriptor.CalculateClickOffset(System.Drawing.Rectangle.Round(targetElement.GetRectangle()), _offset);
                    }
                    targetElement.User.Click(MouseClickType.LeftClick,
                        offset,
                        (OffsetReference)_offset.OffsetReference);
                    
                }
                else
                   targetElement.User.Click();
            }
            else
            {
                // Direct mode assigns the stored nullable state, so null makes the button
                // indeterminate.
                var cb = ((FrameworkElement)Targets[PrimaryTargetKey]).As<ToggleButton>();
                cb.IsChecked = _state;
            }
        }
        /// <summary>
        /// Generates a CodeDom representation of the corresponding action or condition to be invoked on the underlying Element. 
        /// This method is meant to be used only in recorders, or actions movers in the designer.       
        /// </summary>
        /// <returns>A CodeStatement corresponding to a method invoke expression.</returns>
        public override void ToCode()
        {
            // The FriendlyDescription comment is added before the action statement, so the
            // generated code carries the same text as the step.
            CodeExpression targetExp = CreateElementReference(PrimaryTargetKey);
            TestMethod.Statements.Add(new CodeCommentStatement(FriendlyDescription));
            if (SimulateRealUser)
            {
                var primitiveInvoke = new CodeMethodReferenceExpression(
                    new CodePropertyReferenceExpression(targetExp, "User"), "Click");

                // Emits the raw X and Y together with the unit type; unlike Execute, no percentage
                // conversion is done here.
                if (_useOffset && this._offset != null)
                {
                    CodeExpression offsetX, offsetY;
                    CodeFieldReferenceExpression leftClick = new CodeFieldReferenceExpression(
                        new CodeTypeReferenceExpression(typeof(MouseClickType)),
                            MouseClickType.LeftClick.ToString());
                    CodeFieldReferenceExpression offsetReference = new CodeFieldReferenceExpression(
                        new CodeTypeReferenceExpression(typeof(OffsetReference)), _offset.OffsetReference.ToString());
                    offsetX = new CodePrimitiveExpression(_offset.X);
                    offsetY = new CodePrimitiveExpression(_offset.Y);

                    CodeFieldReferenceExpression unitType = new CodeFieldReferenceExpression(
                        new CodeTypeReferenceExpression(typeof(ActionPointUnitType)),
                        _offset.ClickUnitType.ToString());

                    // Emits User.Click(MouseClickType.LeftClick, X, Y, OffsetReference member,
                    // ActionPointUnitType member), with the enum members written by name.
                    TestMethod.Statements.Add(
                        new CodeMethodInvokeExpression(primitiveInvoke, new CodeExpression[] { leftClick,
                        offsetX, offsetY, offsetReference, unitType }
                        ));
                }
                else
                    TestMethod.Statements.Add(new CodeMethodInvokeExpression(primitiveInvoke));
            }
            else
            {
                // Emits IsChecked = a literal of _state, which is true, false or null.
                TestMethod.Statements.Add(new CodeAssignStatement(
                    new CodePropertyReferenceExpression(
                        targetExp,
                        "IsChecked"),
                        new CodePrimitiveExpression(_state)));
            }
        }
    }
}
