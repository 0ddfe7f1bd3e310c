/*
 * Records and replays the selection of an item in a Silverlight list box, either by clicking the
 * item element as a user would or by setting the list's SelectedIndex directly. The constructors
 * store the target list and the index. For clicks they also store the item element under
 * SecondaryTargetKey. They can re-read the index 100 ms later on a thread-pool thread. Execute
 * replays the step against the live elements, and ToCode emits matching CodeDom statements into
 * TestMethod; both choose their path from SimulateRealUser and, for clicks, from UseOffset
 * together with Offset. Property setters raise change notifications so that views bound to the
 * step stay current.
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
    /// Describes a list box item selection action
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2.0.0")]
    public class ListBoxSelectItemActionDescriptor : XamlActionDescriptor
    {
        /// <summary>
        /// Click at the Offset point instead of the item's centre; this takes effect only when
        /// _offset is also non-null, as Execute and ToCode both check.
        /// </summary>
        bool _useOffset;
        private ActionPoint _offset;
        /// <summary>
        /// -1 means no index has been captured; it stays -1 when recapture is off and the target
        /// yields no ListBox.
        /// </summary>
        private int _selectedItemIndex = -1;

        /// <summary>
        /// Selects an item in a list box
        /// </summary>
        public ListBoxSelectItemActionDescriptor(FrameworkElement targetListBox, bool recaptureSelection)
            : base("target", targetListBox)
        {
            // With recapture on, the index is read 100 ms from now instead of immediately.
            if (recaptureSelection)
            {
                // The wait handle is never signalled and isn't kept, so with executeOnlyOnce set
                // the callback runs once, on a thread-pool thread, when the 100 ms timeout expires
                // (timedOut true).
                var wh = new AutoResetEvent(false);
                ThreadPool.RegisterWaitForSingleObject(wh, CaptureSelectedItemIndex, targetListBox, 100, true);
            }
            else
            {
                // Without recapture, the index is read right away from the live list.
                var lb = targetListBox.As<ListBox>();
                if (lb != null)
                {
                    _selectedItemIndex = lb.SelectedIndex;
                }
            }
        }
        /// <summary>
        /// Builds a step that can click: the chained constructor sets the list target and the
        /// index, then this one adds the clicked item as the secondary target and stores the offset
        /// settings.
        /// </summary>
        public ListBoxSelectItemActionDescriptor(FrameworkElement targetListBox, bool recaptureSelection,
            bool simulateRealClick, bool useOffset, FrameworkElement targetListItem, ActionPoint offset)
            : this(targetListBox, recaptureSelection )
        {
            SimulateRealUser = simulateRealClick;
            this._useOffset = useOffset;
            Targets.Add(SecondaryTargetKey,targetListItem);
            this._offset = offset;
            // Subscribing here, as the Offset setter also does, makes edits inside the ActionPoint
            // raise an Offset change on this descriptor.
            if (_offset != null)
                _offset.PropertyChanged += new PropertyChangedEventHandler(_offset_PropertyChanged);
        }
        public override string PrimaryTargetKey
        {
            get
            {
                return "target";
            }
        }
        /// <summary>
        /// Runs on a thread-pool thread; going through the SelectedItemIndex setter raises a change
        /// only when the index actually differs.
        /// </summary>
        void CaptureSelectedItemIndex(object data, bool timedOut)
        {
            var lb = ((FrameworkElement)data).As<ListBox>();
            if (lb != null)
                SelectedItemIndex = lb.SelectedIndex;
        }
        /// <summary>
        /// A simple friendly name for the current element, this will return a string in the following format: "Action or condition to perform on element".
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // A click step names the item element (the secondary target); a set step names the
                // list and the index, e.g. "Set X's selected item index to 2".
                if (SimulateRealUser)
                    return String.Format("Click on {0}", SecondaryTarget.FindExpressionInfo.FriendlyName);
                else return string.Format("Set {0}'s selected item index to {1}", ElementDescriptors["target"].FindExpressionInfo.FriendlyName,
                    _selectedItemIndex);
            }
        }
        /// <summary>
        /// Gets or sets the simulate real click
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(true)]
        [DataMember(Name = "SimulateRealClick", IsRequired = false, EmitDefaultValue = false)]
        [Browsable(false)]
        [Obsolete("Use SimulateRealUser instead", false)]
        [Description("Whether to simulate a real mouse click on the button rather than setting its state programmatically")]
        public bool SimulateRealClick
        {
            // Alias of SimulateRealUser, kept under the serialized name SimulateRealClick; with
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
        #region Offset support
        /// <summary>
        /// Whether to use an offset for the click or not
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "UseOffset")]
        [Description("Whether to click at a specific point within the target element or the center of the element")]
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
        [Category("Execution")]
        [Editor(typeof(UI.TypeEditors.ActionPointEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DataMember(Name = "Offset")]
        public ActionPoint Offset
        {
            get { return _offset; }
            set
            {
                // Unhooks the old ActionPoint first, so it stops raising Offset changes on this
                // step once replaced. Offset is raised even when the same instance is assigned
                // again.
                if (_offset != null)
                    _offset.PropertyChanged -= new PropertyChangedEventHandler(_offset_PropertyChanged);

                _offset = value;
                if (_offset != null)
                    _offset.PropertyChanged += new PropertyChangedEventHandler(_offset_PropertyChanged);

                OnPropertyChanged("Offset");
            }
        }

        /// <summary>
        /// Relays any property change inside the ActionPoint as a change of Offset itself.
        /// </summary>
        void _offset_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("Offset");
        }
        #endregion
        [DataDriven]
        [DataMember(Name="SelectedItemIndex")]
        public int SelectedItemIndex
        {
            get { return _selectedItemIndex; }
            set {
                // Notifies only on a real change, so a recapture that finds the same index raises
                // nothing.
                if (_selectedItemIndex != value)
                {
                    _selectedItemIndex = value;
                    OnPropertyChanged("SelectedItemIndex");
                }
            }
        }
        /// <summary>
        /// Executes the live action/condition evaluation on the current Element and its corresponding WebAii.
        /// This method is meant to be used only in recorders, or actions movers in the designer.       
        /// </summary>
        public override void Execute(SilverlightApp autoHost)
        {
            // If the primary target yields no ListBox, the method does nothing at all.
            var lb = ((FrameworkElement)Targets["target"]).As<ListBox>();
            if (lb != null)
            {
                if (SimulateRealUser)
                {
                    // Click mode needs the item element stored by the six-argument constructor;
                    // without it, the step fails with InvalidOperationException.
                    var lbi = ((FrameworkElement)Targets[SecondaryTargetKey]);
                    if (lbi == null)
                        throw new InvalidOperationException("No list item target is available for this step");
                    // UseOffset is ignored when no ActionPoint is set, and the click falls back to
                    // the item's centre.
                    if (_useOffset && _offset != null)
                    {
                        System.Drawing.Point offset = _offset.Target;

                        // If user has specified percent, do the translation here.
                        if (_offset.ClickUnitType == ArtOfTest.Common.ActionPointUnitType.Percentage)
                        {
                            // A percentage offset is converted against the item's on-screen
                            // rectangle, rounded to whole pixels, before the click.
                            offset = IntrinsicTranslators.Descriptors.DesktopActionDescriptor.CalculateClickOffset(System.Drawing.Rectangle.Round(lbi.GetRectangle()), _offset);
                        }
                        lbi.User.Click(MouseClickType.LeftClick, offset, (OffsetReference)_offset.OffsetReference);
                        return;
                    }
                    else
                        lbi.User.Click();
                }
                else
                {
                    // The index comes through BindData under the name of the DataDriven property
                    // instead of being read from _selectedItemIndex directly.
                    lb.SelectedIndex = BindData<int>( "SelectedItemIndex");
                }
            }
        }
        /// <summary>
        /// Generates a CodeDom representation of the corresponding action or condition to be invoked on the underlying Element. 
        /// This method is meant to be used only in recorders, or actions movers in the designer.       
        /// </summary>
        /// <returns>A CodeStatement corresponding to a method invoke expression.</returns>
        public override void ToCode()
        {
            var targetExp = CreateElementReference("target");
            TestMethod.Statements.Add(new CodeCommentStatement(FriendlyDescription));
            if (SimulateRealUser)
            {
                // Click code targets the item element, replacing the list reference created above.
                targetExp = CreateElementReference(SecondaryTargetKey);

                var primitiveInvoke = new CodeMethodReferenceExpression(
                    new CodePropertyReferenceExpression(targetExp, "User"), "Click");


                // Uses the same condition as Execute, but emits the raw X and Y with the unit
                // type; no percentage conversion is done here.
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
                    // ActionPointUnitType member), with the enum members written as field
                    // references by name.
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
                CodeExpression dataBoundStatement;
                // A data-bound index is emitted as the binding's data expression for the project
                // language; otherwise the recorded index becomes a literal, e.g. SelectedIndex =
                // 2.
                if (IsDataBound("SelectedItemIndex"))
                    dataBoundStatement = ((DataBound)BindDataCode("SelectedItemIndex")).GetDataStatement(CodeGenMode, GetProjectLanguage());
                else dataBoundStatement =
                    new CodePrimitiveExpression(_selectedItemIndex);

                TestMethod.Statements.Add(
                    new CodeAssignStatement(new CodePropertyReferenceExpression(targetExp, "SelectedIndex"),dataBoundStatement));
            }
        }
    }
}
