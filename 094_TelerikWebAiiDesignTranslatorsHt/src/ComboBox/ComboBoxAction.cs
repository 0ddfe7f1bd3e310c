/*
 * Two recorded actions for a combo box. ComboBoxItemCheck holds an item's text and a check or
 * uncheck type. Its Execute calls Check or Uncheck on the bound item, and its ToCode emits the
 * same call. ComboBoxSelection selects an item by index, text or value, and SelectionType decides
 * which of the three stored values Execute and ToCode use. InitProperties keeps only that value
 * editable through DynamicReadOnlyProperties, and the setter and the serialization callbacks both
 * rerun it.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ComboBox
{
    #region class ComboBoxItemCheck

    /// <summary>
    /// ComboBoxItemCheck represents a check/uncheck operation for
    /// checkbox combo box items in different states.
    /// </summary>
    [DataContract(Name = "ComboBoxItemCheck", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    [Serializable]
    public class ComboBoxItemCheck : RadControlAction
    {

        #region Fields

        //property fields
        private String itemText;
        /// <summary>
        /// Holds the check or uncheck type behind ActionType; it decides which item method Execute
        /// calls.
        /// </summary>
        private ComboItemCheckActionType action;

        #endregion

        #region Constructors

        /// <summary>
        /// Init new ComboItemCheck action
        /// </summary>
        public ComboBoxItemCheck(Element item, string itemText, ComboItemCheckActionType type)
            : base("RadComboBoxItem", item)
        {
            // The item text is only shown in Description; Execute works on the bound element and
            // never looks the item up by this text.
            this.itemText = itemText;
            this.action = type;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItem));
        }

        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ComboBoxItemCheck()
        {
        }


        #endregion

        #region Properties

        /// <summary>
        /// Combo item check action type
        /// </summary>
        [DataMember]
        [Description("Combo item action type.")]
        [Category("Behavior"), PrimaryProperty]
        public ComboItemCheckActionType ActionType
        {
            get { return action; }
            set
            {
                action = value;
                OnPropertyChanged("ActionType");
            }
        }

        /// <summary>
        /// Item text for combo item
        /// </summary>
        [DataMember(Name = "ItemText")]
        [ReadOnly(true)]
        [Description("The item text of the item to select.")]
        [Category("Behavior")]
        public string ItemText
        {
            get { return itemText; }
            set
            {
                itemText = value;
                OnPropertyChanged("ItemText");
            }
        }

        /// <summary>
        /// Short description for this action to be used by the Common.Design UI in the test step
        /// grid
        /// </summary>
        protected override string Description
        {
            get
            {
                // Worked example: with item text "Apple" and type Check, this returns " 'Apple'
                // action -> 'Check'", including the leading space.
                return String.Format(" '{0}' action -> '{1}'", ItemText, ActionType);
            }
        }
        
        #endregion

        #region Methods

        /// <summary>
        /// Execute the recorded combo item check action 
        /// </summary>
        /// <param name="browser">The running WebAii Browser object</param>
        public override void Execute(Browser browser)
        {
            RadComboBoxItem item = ControlElement.As<RadComboBoxItem>();

            // Any ActionType other than Check or Uncheck falls through to default and does
            // nothing.
            switch (ActionType)
            {
                case ComboItemCheckActionType.Check:
                    item.Check();
                    break;
                case ComboItemCheckActionType.Uncheck:
                    item.Uncheck();
                    break;
                default:
                    break;
            }        
        }

        public override void ToCode()
        {
            // The base code generation runs first, and then the emitted call is chosen by
            // ActionType; other types emit nothing more.
            base.ToCode();
            switch (ActionType)
            {
                case ComboItemCheckActionType.Check:
                    this.InvokeMethod(this.ControlName, typeof(RadComboBoxItem), true, "Check");
                    break;
                case ComboItemCheckActionType.Uncheck:
                    this.InvokeMethod(this.ControlName, typeof(RadComboBoxItem), true, "Uncheck");
                    break;
            }        
        }

        #endregion
    }

    #endregion

    #region class ComboBoxSelection

    /// <summary>
    /// ComboBoxSelection represents selecting a combo box item
    /// by index, text or value.
    /// </summary>
    [DataContract(Name = "ComboBoxSelection", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    [Serializable]
    public class ComboBoxSelection : RadControlAction
    {
        #region Fields
        /// <summary>
        /// Default selection is ByIndex with index -1 and empty text and value. The serialization
        /// callbacks below rely on InitProperties, because deserialization does not use these
        /// initializers.
        /// </summary>
        ComboBoxSelectionType selectionType = ComboBoxSelectionType.ByIndex;
        string selectionText = string.Empty;
        int selectionIndex = -1;
        string selectionValue = string.Empty;
        bool invokeEvent;
        #endregion

        #region Constructors

        /// <summary>
        /// Init new ComboBoxSelection action
        /// </summary>
        public ComboBoxSelection(Element combobox, ComboBoxSelectionType type, SelectionValues values)
            : base("RadComboBox", combobox)
        {
            // All three values are copied whatever the type is, but only the one that matches
            // selectionType is used by Execute, ToCode and Description.
            this.selectionType = type;
            this.selectionIndex = values.Index;
            this.selectionText = values.Text;
            this.selectionValue = values.Value;

            // Runs after selectionType is assigned, so the read-only flags match the recorded
            // type.
            InitProperties();
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        /// <summary>
        /// Default Ctor.
        /// </summary>
        public ComboBoxSelection()
        {
        }


        #endregion

        #region Properties

        /// <summary>
        /// SelectionType: ByIndex/ByValue/ByText.
        /// </summary>
        [DataMember(Name = "SelectType")]
        [Description("ComboBox selection type: ByIndex, ByValue, ByText.")]
        [Category("Behavior"), PrimaryProperty, RefreshProperties(RefreshProperties.All)]
        public ComboBoxSelectionType SelectionType
        {
            get { return selectionType; }
            set
            {
                selectionType = value;
                // The read-only flags are updated before the change notification; with
                // RefreshProperties.All, a property grid requeries the other properties and sees
                // the new flags.
                InitProperties();        
                OnPropertyChanged("SelectionType");
            }
        }

        /// <summary>
        /// Selection index
        /// </summary>
        [DataMember(Name = "SelectionIndex")]
        [Description("Selection by index")]
        [Category("Behavior"), DataDriven]
        public int SelectionIndex
        {
            get { return selectionIndex; }
            set
            {
                selectionIndex = value;
                OnPropertyChanged("SelectionIndex");
            }
        }

        /// <summary>
        /// Selection by text
        /// </summary>
        [DataMember(Name = "SelectionText")]
        [Description("Selection by text")]
        [Category("Behavior"), DataDriven]
        public string SelectionText
        {
            get { return selectionText; }
            set
            {
                selectionText = value;
                OnPropertyChanged("SelectionText");
            }
        }

        /// <summary>
        /// SelectionValue
        /// </summary>
        [DataMember(Name = "SelectionValue")]
        [Description("Selection by value")]
        [Category("Behavior"), DataDriven, PrimaryProperty]
        public string SelectionValue
        {
            get { return selectionValue; }
            set
            {
                selectionValue = value;
                OnPropertyChanged("SelectionValue");
            }
        }

        /// <summary>
        /// InvokeSelectionChanged
        /// </summary>
        [DataMember(Name = "InvokeSelectionChanged")]
        [Description("Whether to invoke the OnChange javascript event.")]
        public bool InvokeSelectionChanged
        {
            get { return invokeEvent; }
            set
            {
                invokeEvent = value;
                OnPropertyChanged("InvokeSelectionChanged");
            }
        }

        /// <summary>
        /// Short description for this action to be used by the Common.Design UI in the test step
        /// grid
        /// </summary>
        protected override string Description
        {
            get
            {
                // Reads the field directly; any enum value outside the three cases gives "Unknown
                // operation".
                switch (selectionType)
                {
                    case ComboBoxSelectionType.ByIndex:
                        return String.Format("selecting item with index '{0}'", SelectionIndex);
                    case ComboBoxSelectionType.ByText:
                        return String.Format("selecting item '{0}'", SelectionText);
                    case ComboBoxSelectionType.ByValue:
                        return String.Format("selecting item with value '{0}'", SelectionValue);
                    default:
                        return "Unknown operation";
                }
            }
        }

        #endregion

        #region Methods


        /// <summary>
        /// Execute the recorded combo box selection action 
        /// </summary>
        /// <param name="browser">The running WebAii Browser object</param>
        public override void Execute(Browser browser)
        {
            RadComboBox comboBox = ControlElement.As<RadComboBox>();

            // Has no default branch, so any other selection type performs no selection.
            switch (selectionType)
            {
                case ComboBoxSelectionType.ByIndex:
                    // BindData resolves the value by property name; for example, a bound index of
                    // 2 calls SelectItemByIndex(2).
                    comboBox.SelectItemByIndex(BindData<int>("SelectionIndex"));
                    break;
                case ComboBoxSelectionType.ByText:
                    comboBox.SelectItemByText(BindData<string>("SelectionText"));
                    break;
                case ComboBoxSelectionType.ByValue:
                    comboBox.SelectItemByValue(BindData<string>("SelectionValue"));
                    break;
            }     
        }

        /// <summary>
        /// Generate code for an action instance
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            ComboBoxSelectionType st = selectionType;

            switch (st)
            { 
                case ComboBoxSelectionType.ByIndex:
                    // Emits the same method that Execute calls for this selection type, with
                    // BindDataCode for the matching property as the argument.
                    this.InvokeMethod(this.ControlName, typeof(RadComboBox), true, "SelectItemByIndex", BindDataCode("SelectionIndex"));
                    break;
                case ComboBoxSelectionType.ByText:
                    this.InvokeMethod(this.ControlName, typeof(RadComboBox), true, "SelectItemByText", BindDataCode("SelectionText"));
                    break;
                case ComboBoxSelectionType.ByValue:
                    this.InvokeMethod(this.ControlName, typeof(RadComboBox), true, "SelectItemByValue", BindDataCode("SelectionValue"));
                    break;
            }    
        }

        #endregion

        #region Serialization Handling

        /// <summary>
        /// Deserialization does not run constructors or field initializers. This callback therefore
        /// sets the read-only flags from whatever selectionType holds at this point, and sets
        /// selectionValue to empty so that it is not null when the data has no value.
        /// </summary>
        [OnDeserializing()]
        public void OnDeserializing(StreamingContext sc)
        {
            InitProperties();
            selectionValue = string.Empty;
        }

        /// <summary>
        /// Runs after the members are restored, so the read-only flags follow the deserialized
        /// SelectionType.
        /// </summary>
        [OnDeserialized()]
        public void OnDeserialize(StreamingContext sc)
        {
            InitProperties();
        }

        /// <summary>
        /// Makes exactly one of the three selection properties editable. For example, ByText sets
        /// SelectionText to editable and SelectionIndex and SelectionValue to read-only. A type
        /// that matches none of the three leaves the flags unchanged.
        /// </summary>
        void InitProperties()
        {
            if (selectionType == ComboBoxSelectionType.ByIndex)
            {
                DynamicReadOnlyProperties["SelectionIndex"] = false;
                DynamicReadOnlyProperties["SelectionText"] = true;
                DynamicReadOnlyProperties["SelectionValue"] = true;
            }
            else if (selectionType == ComboBoxSelectionType.ByText)
            {
                DynamicReadOnlyProperties["SelectionIndex"] = true;
                DynamicReadOnlyProperties["SelectionValue"] = true;
                DynamicReadOnlyProperties["SelectionText"] = false;
            }
            else if (selectionType == ComboBoxSelectionType.ByValue)
            {
                DynamicReadOnlyProperties["SelectionIndex"] = true;
                DynamicReadOnlyProperties["SelectionValue"] = false;
                DynamicReadOnlyProperties["SelectionText"] = true;
            }
        }

        #endregion
    }

    #endregion
}
