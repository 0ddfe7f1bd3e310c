/*
 * Describes a step that selects an option in an HTML select element by index, by text or by value,
 * optionally raising the change event and a jQuery change event. The selection mode decides which
 * of the three selection properties Execute, ToCode and FriendlyDescription use. InitProperties
 * makes that same property the only editable one by setting DynamicReadOnlyProperties. It runs
 * from the constructor, from both deserialization callbacks and from the mode setter, so the
 * read-only flags follow the mode. InspectWebSettings can switch the mode to the user's configured
 * default.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.jQuery;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [DataContract(Namespace = DescriptorConstants.WebAiiCanvasDataContractNamespaceString)]
    [Serializable]
    [SupportsImageCapture(true)]
    class SelectDropDownActionDescriptor : HtmlActionDescriptor
    {
        private SelectDropDownType _selectDropDownType;
        /// <summary>
        /// Backs InvokeSelectionChanged; the element constructor sets it to true, while the
        /// parameterless constructor leaves it false.
        /// </summary>
        private bool _invokeEvent;
        private bool _usejQuery;
        private string _selectionText = string.Empty;
        /// <summary>
        /// -1 marks that no index has been chosen.
        /// </summary>
        private int _selectionIndex = -1;
        private string _selectionValue = string.Empty;

        public SelectDropDownActionDescriptor() { }

        /// <summary>
        /// Creates a new instance of the select drop down descriptor.
        /// </summary>
        public SelectDropDownActionDescriptor(Element target, SelectDropDownType selectDropDownType, SelectionValues values)
            : base("dropDown", target)
        {
            _selectDropDownType = selectDropDownType;
            _selectionIndex = values.Index;
            _selectionText = values.Text;
            _selectionValue = values.Value;
            // Steps recorded from an element raise the change event by default.
            _invokeEvent = true;

            InitProperties();
        }

        /// <summary>
        /// Runs before members are read. During data-contract deserialization constructors and
        /// field initializers do not run, so the selection value is reset to empty here and stays
        /// empty if the stored data has none, instead of being null.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializing(StreamingContext sc)
        {
            InitProperties();
            _selectionValue = string.Empty;
        }

        /// <summary>
        /// Recomputes the read-only flags from the mode that has just been read; during
        /// OnDeserializing the mode still held its default.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserialize(StreamingContext sc)
        {
            InitProperties();
        }

        /// <summary>
        /// Executes this action on the specified Browser.
        /// </summary>
        /// <param name="browser">The browser instance to execute this action on.</param>
        public override void Execute(Browser browser)
        {
            // Wraps the stored target in an HtmlSelect so it can be selected by index, text or
            // value.
            HtmlSelect select = new HtmlSelect((Element)Targets["dropDown"]);

            // Each mode reads its value through BindData so a data-driven value can replace the
            // stored one; a mode outside the three cases selects nothing and does not fail.
            switch (_selectDropDownType)
            {
                case SelectDropDownType.ByIndex:
                    select.SelectByIndex(BindData<int>(DescriptorConstants.SelectionIndex), _invokeEvent, true);
                    break;
                case SelectDropDownType.ByText:
                    select.SelectByText(BindData<string>(DescriptorConstants.SelectionText), _invokeEvent, true);
                    break;
                case SelectDropDownType.ByValue:
                    select.SelectByValue(BindData<string>(DescriptorConstants.SelectionValue), _invokeEvent, true);
                    break;
            }

            // The jQuery change event is fired only when both flags are on and the element
            // resolves to a jQuery object; otherwise it is skipped silently.
            if (InvokeSelectionChanged && UsejQuery)
            {
                jQueryControl control = select.TojQueryControl();
                if (control.IsjQueryObject)
                {
                    control.InvokejQueryEvent(jQueryControl.jQueryControlEvents.change);
                }
            }
        }

        /// <summary>
        /// Translates an instance of this action to C# code.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // Emits the Select call that matches the mode, passing the bound selection value and
            // the change-event flag; any other mode emits only the comment line.
            switch (_selectDropDownType)
            {
                case SelectDropDownType.ByIndex:
                    InvokeMethod("dropDown",
                        ElementDescriptors["dropDown"].HtmlControlType,
                        true,
                        "SelectByIndex",
                        GetProjectLanguage(),
                        new object[] { BindDataCode(DescriptorConstants.SelectionIndex), _invokeEvent });
                    break;
                case SelectDropDownType.ByText:
                    InvokeMethod("dropDown",
                        ElementDescriptors["dropDown"].HtmlControlType,
                        true,
                        "SelectByText",
                        GetProjectLanguage(),
                        new object[] { BindDataCode(DescriptorConstants.SelectionText), _invokeEvent });
                    break;
                case SelectDropDownType.ByValue:
                    InvokeMethod("dropDown",
                        ElementDescriptors["dropDown"].HtmlControlType,
                        true,
                        "SelectByValue",
                        GetProjectLanguage(),
                        new object[] { BindDataCode(DescriptorConstants.SelectionValue), _invokeEvent });
                    break;
                default:
                    break;
            }

            // Mirrors the condition in Execute, so generated code fires the jQuery event in
            // exactly the cases a live run does.
            if (UsejQuery && InvokeSelectionChanged)
            {
                TestMethod.Statements.Add(new CodeCommentStatement("Invoke jQuery 'select' event'"));

                // The returned call expression becomes the initializer of the "jQueryControl"
                // local declared below, which the generated InvokejQueryEvent call then uses.
                CodeExpression invokeExpr = InvokeMethod("dropDown",
                    ElementDescriptors["dropDown"].HtmlControlType,
                    false,
                    "AsjQueryControl",
                    GetProjectLanguage(),
                    new object[0]);

                CodeVariableDeclarationStatement varStmt = new CodeVariableDeclarationStatement(typeof(jQueryControl), 
                    "jQueryControl", invokeExpr);
                TestMethod.Statements.Add(varStmt);

                // The change member is referenced by its fully qualified name, so the generated
                // code compiles without importing the jQuery namespace.
                CodeMethodInvokeExpression invokejQueryEvent = new CodeMethodInvokeExpression(
                    new CodeVariableReferenceExpression("jQueryControl"), "InvokejQueryEvent", 
                    new CodeVariableReferenceExpression(
                    "ArtOfTest.WebAii.jQuery.jQueryControl.jQueryControlEvents.change"));

                TestMethod.Statements.Add(invokejQueryEvent);
            }
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return "dropDown";
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // ByIndex shows the index; any other mode shows the text for ByText and the value
                // otherwise. For example, ByText with text "Red" on an element named "Colors"
                // gives "Select 'ByText' option 'Red' on 'Colors'".
                if (_selectDropDownType == SelectDropDownType.ByIndex)
                {
                    return string.Format("Select '{0}' option '{1}' on '{2}'",
                        _selectDropDownType.ToString(),
                        _selectionIndex,
                        ElementDescriptors["dropDown"].FindExpressionInfo.FriendlyName);
                }
                else
                {
                    string selectMethod = _selectDropDownType == SelectDropDownType.ByText ? _selectionText : _selectionValue;
                    return string.Format("Select '{0}' option '{1}' on '{2}'",
                        _selectDropDownType.ToString(),
                        selectMethod,
                        ElementDescriptors["dropDown"].FindExpressionInfo.FriendlyName);
                }
            }
        }

        #region Properties

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "SelectType")]
        [Description("Select dropdown type: ByIndex, ByValue, ByText.")]
        [RefreshProperties(RefreshProperties.All)]
        [PrimaryProperty]
        [HasDependentProperties]
        public SelectDropDownType SelectDropDownType
        {
            get { return _selectDropDownType; }
            set
            {
                // Only a real change triggers work; InitProperties runs before the notification,
                // so listeners already see the updated read-only flags, and RefreshProperties.All
                // makes the property grid query them again.
                if (_selectDropDownType != value)
                {
                    _selectDropDownType = value;
                    InitProperties();
                    OnPropertyChanged(DescriptorConstants.SelectDropDownType);
                }
            }
        }

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "SelectionText")]
        [DataDriven]
        [Description("The select text when (ByText).")]
        [PrimaryProperty]
        public string SelectionText
        {
            get
            {
                return _selectionText;
            }
            set
            {
                // This setter and the other selection setters raise a notification only when the
                // value actually changes.
                if (_selectionText != value)
                {
                    _selectionText = value;
                    OnPropertyChanged(DescriptorConstants.SelectionText);
                }
            }
        }

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "SelectionValue")]
        [DataDriven]
        [Description("The select value when (ByValue).")]
        [PrimaryProperty]
        public string SelectionValue
        {
            get
            {
                return _selectionValue;
            }
            set
            {
                if (_selectionValue != value)
                {
                    _selectionValue = value;
                    OnPropertyChanged(DescriptorConstants.SelectionValue);
                }
            }
        }

        [Category(DescriptorConstants.CategoryBehavior)]
        [DataMember(Name = "SelectionIndex")]
        [DataDriven]
        [Description("The selection index (if ByIndex).")]
        [PrimaryProperty]
        public int SelectionIndex
        {
            get
            {
                return _selectionIndex;
            }
            set
            {
                if (_selectionIndex != value)
                {
                    _selectionIndex = value;
                    OnPropertyChanged(DescriptorConstants.SelectionIndex);
                }
            }
        }

        [DataMember(Name = "InvokeSelectionChanged")]
        [Description("Whether to invoke the OnChange javascript event.")]
        public bool InvokeSelectionChanged
        {
            get
            {
                return _invokeEvent;
            }
            set
            {
                if (_invokeEvent != value)
                {
                    _invokeEvent = value;
                    OnPropertyChanged(DescriptorConstants.InvokeSelectionChanged);
                }
            }
        }

        /// <summary>
        /// Unlike the other setters, this one raises no property-changed notification.
        /// </summary>
        [DisplayName("TriggerjQueryEvent")]
        [Browsable(true)]
        [Category(DescriptorConstants.CategoryExecution)]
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

        /// <summary>
        /// For each of the three modes exactly one selection property is editable and the other two
        /// are read-only; any other mode value leaves the flags as they were.
        /// </summary>
        private void InitProperties()
        {
            if (_selectDropDownType == SelectDropDownType.ByIndex)
            {
                DynamicReadOnlyProperties[DescriptorConstants.SelectionIndex] = false;
                DynamicReadOnlyProperties[DescriptorConstants.SelectionText] = true;
                DynamicReadOnlyProperties[DescriptorConstants.SelectionValue] = true;
            }
            else if (_selectDropDownType == SelectDropDownType.ByText)
            {
                DynamicReadOnlyProperties[DescriptorConstants.SelectionIndex] = true;
                DynamicReadOnlyProperties[DescriptorConstants.SelectionValue] = true;
                DynamicReadOnlyProperties[DescriptorConstants.SelectionText] = false;
            }
            else if (_selectDropDownType == SelectDropDownType.ByValue)
            {
                DynamicReadOnlyProperties[DescriptorConstants.SelectionIndex] = true;
                DynamicReadOnlyProperties[DescriptorConstants.SelectionValue] = false;
                DynamicReadOnlyProperties[DescriptorConstants.SelectionText] = true;
            }
        }

        public override void InspectWebSettings(UserSettings settings)
        {
            // if the settings value is ByValue and the user did not set a SelectionValue
            // do not change SelectType.
            if (settings.DefaultDropDownSelection == SelectDropDownType.ByValue &&
                string.IsNullOrEmpty(this.SelectionValue))
            {
                return;
            }

            // Assigning through the property rather than the field runs InitProperties and raises
            // the notification, but only if the default differs from the current mode.
            this.SelectDropDownType = settings.DefaultDropDownSelection;
        }
    }
}
