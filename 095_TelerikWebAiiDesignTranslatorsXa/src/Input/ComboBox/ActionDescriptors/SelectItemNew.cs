/*
 * Describes a recorded combo box selection step that can select an item either by index or by
 * text, run that step against a live control, and emit equivalent code. SelectValues carries both
 * an index and a text, and the action keeps both. SelectionType decides which of the two is
 * editable, which one Execute uses and which one ToCode writes. Changing SelectionType calls
 * InitProperties, which sets the read-only flags so that only the field for the active mode can be
 * edited. Execute and ToCode read the values through BindData and BindDataExpression, matching the
 * DataDriven attributes on both fields.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.ComboBox;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox.ActionDescriptors
{
    class SelectItemNew
    {
        /// <summary>
        /// Pairs an index and a text so that one constructor argument can carry either selection
        /// key; the action copies both fields whatever the mode.
        /// </summary>
        public struct SelectValues
        {
            private int _index;
            private string _text;

            public SelectValues(int index, string text)
            {
                this._index = index;
                this._text = text;
            }

            [DataMember(Name = "Index")]
            public int Index
            {
                get { return this._index; }
                set { this._index = value; }
            }

            [DataMember(Name = "Text")]
            public string Text
            {
                get { return this._text; }
                set { this._text = value; }
            }
        }

        #region ComboBoxSelectAction

        [System.Serializable, DataContract(Name = "RadComboBoxSelectAction")]
        public class ComboBoxSelectAction : RadControlActionDescriptor
        {
            // Properties store
            private ComboBoxSelectionMode selectionType = ComboBoxSelectionMode.ByText;
            private string selectionText = string.Empty;
            /// <summary>
            /// Defaults are ByText mode, empty text and index -1, which stay in place until the
            /// constructor or the setters assign other values.
            /// </summary>
            private int selectionIndex = -1;

            #region Constructors

            /// <summary>
            /// Keeps the defaults above; the read-only flags are set only once SelectionType is
            /// assigned or InitProperties runs from the other constructor.
            /// </summary>
            public ComboBoxSelectAction() { }

            public ComboBoxSelectAction(IFrameworkElement target, ComboBoxSelectionMode type, SelectValues values)
                : base("radcombobox", typeof(IRadComboBox), target)
            {
                // Assigning through the property also runs InitProperties and raises the
                // SelectionType change notice.
                this.SelectionType = type;
                this.selectionIndex = values.Index;
                this.selectionText = values.Text;
                this.InitProperties();
            }

            #endregion Constructors
            //specifies the type of item selection
            [Category("Execution")]
            [RefreshProperties(RefreshProperties.All)]
            [Description("ComboBox selection type: ByIndex, ByText.")]
            [DataMember(Name = "SelectType")]
            public ComboBoxSelectionMode SelectionType
            {
                get
                {
                    return this.selectionType;
                }
                // Every change re-runs InitProperties so the read-only flags follow the mode;
                // RefreshProperties.All makes a property grid re-query all properties afterwards.
                set
                {
                    this.selectionType = value;
                    this.InitProperties();
                    this.OnPropertyChanged("SelectionType");
                }
            }

            [Description("Selection by text")]
            [DataDriven]
            [Category("Execution")]
            [DataMember(Name = "SelectionText")]
            public string SelectionText
            {
                get
                {
                    return this.selectionText;
                }
                set
                {
                    this.selectionText = value;
                    this.OnPropertyChanged("SelectionText");
                }
            }

            [Category("Execution")]
            [Description("Selection by index")]
            [DataMember(Name = "SelectionIndex")]
            [DataDriven]
            public int SelectionIndex
            {
                get
                {
                    return this.selectionIndex;
                }
                set
                {
                    this.selectionIndex = value;
                    this.OnPropertyChanged("SelectionIndex");
                }
            }

            #region Methods

            protected override string Description
            {
                get
                {
                    // For example, ByIndex with index 2 gives "selecting item with index '2'",
                    // ByText with "Apple" gives "selecting item 'Apple'", and any other mode value
                    // gives "Unknown operation".
                    switch (this.selectionType)
                    {
                        case ComboBoxSelectionMode.ByIndex:
                            return string.Format("selecting item with index '{0}'", this.SelectionIndex);
                        case ComboBoxSelectionMode.ByText:
                            return string.Format("selecting item '{0}'", this.SelectionText);
                    }
                    return "Unknown operation";
                }
            }

            private void InitProperties()
            {
                // Exactly one input is editable: ByIndex locks SelectionText and ByText locks
                // SelectionIndex, while any other mode leaves the flags unchanged.
                if (selectionType == ComboBoxSelectionMode.ByIndex)
                {
                    this.DynamicReadOnlyProperties["SelectionIndex"] = false;
                    this.DynamicReadOnlyProperties["SelectionText"] = true;
                }
                else if (selectionType == ComboBoxSelectionMode.ByText)
                {
                    this.DynamicReadOnlyProperties["SelectionIndex"] = true;
                    this.DynamicReadOnlyProperties["SelectionText"] = false;
                }
            }

            public override void Execute(IApplication appHost)
            {
                var radControl = this.ControlElement.CastAs<IRadComboBox>();
                // Any mode other than the two handled here makes Execute do nothing.
                switch (this.selectionType)
                {
                    // Select by index
                    case ComboBoxSelectionMode.ByIndex:
                        // Reads the index through BindData under "SelectionIndex" rather than from
                        // the field, and passes false unchanged as SelectItem's second argument.
                        radControl.SelectItem(this.BindData<int>("SelectionIndex"), false);
                        break;
                    // Select by text
                    case ComboBoxSelectionMode.ByText:
                        // The same pattern as the index case, reading the text bound under
                        // "SelectionText".
                        radControl.SelectItem(this.BindData<string>("SelectionText"), false);
                        break;
                }
            }

            public override void ToCode()
            {
                // Writes the base output first, then one SelectItem call with the same key and
                // false argument that Execute uses, so the generated code mirrors the run.
                base.ToCode();

                var type = this.selectionType;
                switch (type)
                {
                    case ComboBoxSelectionMode.ByIndex:
                        // BindDataExpression receives both the data name and the current stored
                        // value, for example "SelectionIndex" with 2.
                        this.ToCodeTargetInvokeMethod("SelectItem", this.BindDataExpression("SelectionIndex", this.SelectionIndex), false);
                        break;
                    case ComboBoxSelectionMode.ByText:
                        this.ToCodeTargetInvokeMethod("SelectItem", this.BindDataExpression("SelectionText", this.SelectionText), false);
                        break;
                }
            }
            #endregion Methods
        }
        #endregion // ComboBoxSelectAction
    }
}
