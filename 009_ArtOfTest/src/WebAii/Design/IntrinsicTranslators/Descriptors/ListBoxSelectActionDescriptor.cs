/*
 * Records a selection on an HTML list box, replays it against a browser, and emits equivalent
 * CodeDom test code. The selected items are kept as a list of SelectionValues, and SelectMode
 * decides whether each item's Index, Text or Value is used, both in Execute and in ToCode. Execute
 * uses single-item select calls, which honor InvokeSelectionChanged, for exactly one item and
 * multi-select calls otherwise, then optionally fires a jQuery change event. InspectWebSettings
 * applies the user's default mode. InterceptTranslation merges a fresh recording into an existing
 * descriptor for the same element and signals that translation should stop.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using jQuery = ArtOfTest.WebAii.jQuery;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// This class represents a Select Action on an Html List Box.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2010.2.0")]
    [SupportsImageCapture(true)]
    class ListBoxSelectActionDescriptor : HtmlActionDescriptor, ArtOfTest.WebAii.Design.Extensibility.IInterceptTranslation
    {
        /// <summary>
        /// Backs SelectMode and so decides which field of each SelectionValues entry Execute,
        /// ToCode and FriendlyDescription read.
        /// </summary>
        private SelectDropDownType _selectType;
        /// <summary>
        /// Backs UsejQuery; its setter assigns it without raising OnPropertyChanged.
        /// </summary>
        private bool _usejQuery;
        private bool _invokeEvent;
        /// <summary>
        /// Only the three-argument constructor assigns this, as a new List copied from the
        /// argument, so later changes to the caller's list do not reach the descriptor.
        /// </summary>
        private List<SelectionValues> _selectedValues;

        #region Constructor ---------------------------------------------------
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ListBoxSelectActionDescriptor() { }

        /// <summary>
        /// Overload constructor. Include the target and a list of selection values.
        /// </summary>
        public ListBoxSelectActionDescriptor(Element target, SelectDropDownType selectDropDownType, List<SelectionValues> values)
            : base(target)
        {
            _selectType = selectDropDownType;
            _selectedValues = new List<SelectionValues>(values);
            // Recorded selections start with the change event enabled; the default constructor
            // leaves the flag false.
            _invokeEvent = true;
        }
        #endregion

        #region FriendlyDescription -------------------------------------------
        /// <summary>
        /// Property representing a short description of what this action does.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                string selectValueText = string.Empty;

                // An empty selection is described as clearing the list box rather than naming an
                // item.
                if (this.SelectedItems.Count == 0)
                {
                    selectValueText = "Unselect all";
                }
                else
                {
                    // Only the first item is named. For example, ByText with texts "A" and "B"
                    // gives "Select by text: 'A', ..." followed by " in " and the target's
                    // friendly name.
                    switch (this.SelectMode)
                    {
                        case SelectDropDownType.ByIndex:
                            selectValueText = string.Format("Select by index: {0}", this.SelectedItems[0].Index);
                            break;
                        case SelectDropDownType.ByText:
                            selectValueText = string.Format("Select by text: '{0}'", this.SelectedItems[0].Text);
                            break;
                        case SelectDropDownType.ByValue:
                            selectValueText = string.Format("Select by value: '{0}'", this.SelectedItems[0].Value);
                            break;
                    }

                    if (this.SelectedItems.Count > 1)
                    {
                        selectValueText += ", ...";
                    }
                }

                // The element part comes from the primary target's find expression, so the
                // description depends on that target being present.
                return string.Format("{0} in {1}",
                                        selectValueText,
                                        this.PrimaryTarget.FindExpressionInfo.FriendlyName);
            }
        }
        #endregion

        #region Public Properties ---------------------------------------------

        /// <summary>
        /// Invoke the OnChange event when selection occurs.
        /// </summary>
        [DataMember(Name = "InvokeSelectionChanged")]
        [Description("Whether to invoke the OnChange javascript event. For single selection mode only")]
        public bool InvokeSelectionChanged
        {
            get { return _invokeEvent; }
            set
            {
                _invokeEvent = value;
                OnPropertyChanged("InvokeSelectionChanged");
            }
        }

        /// <summary>
        /// Settings on how to select item(s) from the list box.
        /// </summary>
        [DataMember(Name = "SelectMode")]
        [Category("Behavior")]
        [Description("Select mode: by option index, text, or internal value.")]
        [PrimaryProperty]
        public SelectDropDownType SelectMode
        {
            get { return _selectType; }
            set
            {
                // The change notification is raised only when the mode actually differs, so
                // reassigning the same mode is silent.
                if (_selectType != value)
                {
                    _selectType = value;
                    OnPropertyChanged("SelectMode");
                }
            }
        }

        /// <summary>
        /// List of selection values for all selected items
        /// </summary>
        [DataMember(Name = "SelectedItems")]
        [Category("Behavior")]
        [Description("Items to select in the list box")]
        public List<SelectionValues> SelectedItems
        {
            get { return _selectedValues; }
            set
            {
                // This compares list references. Mutating the current list in place and assigning
                // it back raises no notification.
                if (this._selectedValues != value)
                {
                    this._selectedValues = value;
                    OnPropertyChanged("SelectedItems");
                }
            }
        }

        /// <summary>
        /// Invoke jQuery select event instead of native.
        /// </summary>
        [Browsable(true)]
        [DisplayName("TriggerjQueryEvent")]
        [Category("Execution")]
        [Description("Whether to invoke jQuery's 'change' event.")]
        public override bool UsejQuery
        {
            get
            {
                return _usejQuery;
            }
            set
            {
                _usejQuery = value;
            }
        }
        #endregion

        #region Public Methods ------------------------------------------------
        /// <summary>
        /// Inherited from Action Descriptor.
        /// Executes the requested select on a List Box.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            // Wraps the primary target element so the HtmlSelect selection calls can be used on
            // it.
            HtmlSelect selectControl = new HtmlSelect((Element)Targets[PrimaryTargetKey]);
            switch (SelectMode)
            {
                case SelectDropDownType.ByIndex:
                    // Collects the Index of every item in order, which keeps the order of the
                    // recorded selection.
                    List<int> selectedIndexValues = new List<int>();
                    foreach (SelectionValues item in SelectedItems)
                    {
                        selectedIndexValues.Add(item.Index);
                    }
                    // Several items go through MultiSelectByIndex, which takes no event flag, so
                    // InvokeSelectionChanged affects only single selection. An empty list also
                    // goes through MultiSelectByIndex.
                    if (selectedIndexValues.Count != 1)
                    {
                        selectControl.MultiSelectByIndex(selectedIndexValues.ToArray());
                    }
                    else
                    {
                        // With exactly one item, FirstOrDefault returns that item, and the stored
                        // InvokeSelectionChanged flag is passed through.
                        selectControl.SelectByIndex(selectedIndexValues.FirstOrDefault(), _invokeEvent, true);
                    }
                    break;
                case SelectDropDownType.ByText:
                    List<string> selectedTextValues = new List<string>();
                    foreach (SelectionValues item in SelectedItems)
                    {
                        selectedTextValues.Add(item.Text);
                    }
                    // An empty list also goes through MultiSelectByText.
                    if (selectedTextValues.Count != 1)
                    {
                        selectControl.MultiSelectByText(selectedTextValues.ToArray());
                    }
                    else
                    {
                        // Same single-item path as ByIndex, keyed on the option text.
                        selectControl.SelectByText(selectedTextValues.FirstOrDefault(), _invokeEvent, true);
                    }
                    break;
                case SelectDropDownType.ByValue:
                    List<string> selectedStringValues = new List<string>();
                    foreach (SelectionValues item in SelectedItems)
                    {
                        selectedStringValues.Add(item.Value);
                    }
                    // An empty list also goes through MultiSelectByValue.
                    if (selectedStringValues.Count != 1)
                    {
                        selectControl.MultiSelectByValue(selectedStringValues.ToArray());
                    }
                    else
                    {
                        // Same single-item path as ByIndex, keyed on the option value.
                        selectControl.SelectByValue(selectedStringValues.FirstOrDefault(), _invokeEvent, true);
                    }
                    break;
            }
            // The jQuery change event is raised after the native selection, and only if the
            // wrapped control is backed by a jQuery object.
            if (UsejQuery)
            {
                var jquery = jQuery.jQueryExtension.TojQueryControl(selectControl);
                if (jquery.IsjQueryObject)
                {
                    jquery.InvokejQueryEvent(jQuery.jQueryControl.jQueryControlEvents.change);
                }
            }
        }

        /// <summary>
        /// Add the code representation of this <see cref="ListBoxSelectActionDescriptor"/>
        /// to the current CodeDom TestMethod.
        /// </summary>
        public override void ToCode()
        {
            // The generated code opens with the custom or friendly description as a comment line.
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));

            // A code reference to the primary target, reused for the select call and the optional
            // jQuery conversion.
            CodeExpression primaryTargetElement = CreateElementReference(PrimaryTargetKey);
            CodeExpression selectCall = null;
            switch (this.SelectMode)
            {
                case SelectDropDownType.ByIndex:
                    // Generated code always uses the multi-select call, even for one item, so
                    // InvokeSelectionChanged is not reflected in it, unlike Execute. For example,
                    // indexes 2 and 5 produce MultiSelectByIndex(new int[] { 2, 5 }) on the
                    // element reference.
                    var indexSelection = this.SelectedItems.Select(sv => new CodePrimitiveExpression(sv.Index)).ToArray();
                    selectCall = new CodeMethodInvokeExpression(primaryTargetElement, "MultiSelectByIndex", new CodeExpression[]
                    {
                        new CodeArrayCreateExpression(typeof(int), indexSelection)
                    });
                    break;
                case SelectDropDownType.ByText:
                    // Text entries become string literals in a string array for MultiSelectByText.
                    var textSelection = this.SelectedItems.Select(sv => new CodePrimitiveExpression(sv.Text)).ToArray();
                    selectCall = new CodeMethodInvokeExpression(primaryTargetElement, "MultiSelectByText", new CodeExpression[]
                    {
                        new CodeArrayCreateExpression(typeof(string), textSelection)
                    });
                    break;
                case SelectDropDownType.ByValue:
                    // Value entries become string literals in a string array for
                    // MultiSelectByValue.
                    var valueSelection = this.SelectedItems.Select(sv => new CodePrimitiveExpression(sv.Value)).ToArray();
                    selectCall = new CodeMethodInvokeExpression(primaryTargetElement, "MultiSelectByValue", new CodeExpression[]
                    {
                        new CodeArrayCreateExpression(typeof(string), valueSelection)
                    });
                    break;
            } 

            this.TestMethod.Statements.Add(selectCall);

            // Code for jQuery is slightly different than regular.
            if (this.UsejQuery)
            {
                this.TestMethod.Statements.Add(new CodeCommentStatement("Invoke jQuery 'select' event'"));
                // Builds a call to AsjQueryControl on the element reference with no arguments.
                var jqResult = this.InvokeMethod(primaryTargetElement, false, "AsjQueryControl", this.GetProjectLanguage(), new object[] {  });

                // The result goes into a local with the fixed name jQueryControl, and the next
                // statement refers to it by that name.
                var jqVar = new CodeVariableDeclarationStatement(typeof(jQuery.jQueryControl), "jQueryControl", jqResult);
                this.TestMethod.Statements.Add(jqVar);

                // The event is emitted as a variable reference holding the fully qualified enum
                // path, so it prints as that dotted name in the generated code.
                var jqInvokeExpression = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression("jQueryControl"), "InvokejQueryEvent", new CodeExpression[] { new CodeVariableReferenceExpression("ArtOfTest.WebAii.jQuery.jQueryControl.jQueryControlEvents.change") });
                this.TestMethod.Statements.Add(jqInvokeExpression);
            }
        }

        /// <summary>
        /// Modify this descriptor with user default settings.
        /// </summary>
        /// <param name="settings"></param>
        public override void InspectWebSettings(UserSettings settings)
        {
            //if the default mode is by value, but at least one item has null value, we need to inspect futher
            if (settings.DefaultDropDownSelection == SelectDropDownType.ByValue)
            {
                // IsNullOrEmpty treats empty strings the same as null, so any item with a blank
                // value keeps the current mode.
                if (this.SelectedItems.Any(i=> string.IsNullOrEmpty(i.Value)))
                    return; // no need to change so just return
            }

            // In every other case the mode is replaced by the user default, including ByIndex and
            // ByText defaults, whatever the items hold.
            this.SelectMode = settings.DefaultDropDownSelection;
        }

        /// <summary>
        /// Intercept a translation process by other descriptors.
        /// </summary>
        /// <param name="existingDescriptor"></param>
        /// <param name="stopTranslation"></param>
        public void InterceptTranslation(AutomationDescriptor existingDescriptor, out bool stopTranslation)
        {
            // Starts as false so callers see no interception unless the match below succeeds.
            stopTranslation = false;

            // The as cast yields null for any other descriptor type, which makes the merge below
            // apply only to list box selections.
            var existing = existingDescriptor as ListBoxSelectActionDescriptor;

            // Merging happens only when the existing step is this same type and the shared
            // comparison reports it matches this one, including its elements.
            if (existing != null && AutomationDescriptor.AreSameIncludingElements(existingDescriptor, this))
            {
                // Update existing parameters
                existing.SelectedItems = this.SelectedItems;
                // The check uses the existing step's mode, not this one's. For example, an
                // existing ByValue step receiving an item whose Value is empty is switched to
                // ByIndex.
                if(existing.SelectMode == SelectDropDownType.ByValue &&  existing.SelectedItems.Any(i=> string.IsNullOrEmpty(i.Value)))
                {
                    // if there are items with null value, we cannot select by value
                    // fall back to select by index
                    existing.SelectMode = SelectDropDownType.ByIndex;
                }
                // Set only in the matching case, telling the caller that this recording has been
                // absorbed into the existing step.
                stopTranslation = true;
            }
        }
        #endregion
    }
}
