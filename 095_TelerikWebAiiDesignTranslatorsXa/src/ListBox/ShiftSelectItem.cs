/*
 * Records and replays a Shift-modified selection of one RadListBox item, identified either by its
 * position or by its text. ShiftSelectValues brings the index and text captured from a clicked
 * item into ShiftListBoxSelectAction, which stores both and uses whichever SelectionType names.
 * That mode sets which field the property grid lets the user edit, the wording of Description, and
 * the SelectItem call made by Execute and written by ToCode. Both Execute and ToCode pass
 * ListBoxSelectionModifierKey.Shift.
 */
using System;
using ArtOfTest.WebAii.Controls.Xaml;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Xaml.ListBox
{
    /// <summary>
    /// An outer holder for ShiftSelectValues and ShiftListBoxSelectAction, with no members of its
    /// own.
    /// </summary>
    class ShiftSelectItem
    {

        /// <summary>
        /// Carries one item's index and text together; ListBoxItemTranslator creates it from the
        /// clicked item when a left click is made with Shift alone.
        /// </summary>
        public struct ShiftSelectValues
        {
            private int _index;
            private string _text;

            public ShiftSelectValues(int index, string text)
            {
                _index = index;
                _text = text;
            }

            [DataMember(Name = "Index")]
            public int Index
            {
                get { return _index; }
                set { _index = value; }
            }

            [DataMember(Name = "Text")]
            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }
        }

        [Serializable]
        [DataContract(Name = "ShiftRadListBoxSelectAction")]
        public class ShiftListBoxSelectAction : RadControlActionDescriptor
        {
            /// <summary>
            /// A descriptor created with no arguments is in text mode, with empty text and index
            /// -1, until values are loaded or set.
            /// </summary>
            private ListBoxSelectionMode selectionType = ListBoxSelectionMode.ByText;
            private string selectionText = string.Empty;
            private int selectionIndex = -1;

            public ShiftListBoxSelectAction()
                : base()
            { }

            /// <summary>
            /// The action is bound to the list box passed as target; the item is found again at
            /// playback only from the stored index or text. Going through the SelectionType setter
            /// runs InitProperties and a change notification before the index and text are copied
            /// in.
            /// </summary>
            public ShiftListBoxSelectAction(IFrameworkElement target, ListBoxSelectionMode type, ShiftSelectValues values)
                : base("radlistbox", typeof(IRadListBox), target)
            {
                this.SelectionType = type;
                this.selectionIndex = values.Index;
                this.selectionText = values.Text;

                InitProperties();
            }

            [Description("ListBox selection type: ByIndex, ByText.")]
            [RefreshProperties(RefreshProperties.All)]
            [Category("Execution")]
            [DataMember(Name = "SelectType")]
            public ListBoxSelectionMode SelectionType
            {
                get { return selectionType; }
                // Each mode change re-runs InitProperties to lock the unused value, and
                // RefreshProperties.All makes the designer requery all properties so the new locks
                // appear straight away.
                set
                {
                    selectionType = value;
                    InitProperties();
                    OnPropertyChanged("SelectionType");
                }
            }

            /// <summary>
            /// Execute and ToCode reach this value through the string "SelectionText"; a rename of
            /// the property must change those strings as well.
            /// </summary>
            [DataDriven]
            [Category("Execution")]
            [Description("Selection by text")]
            [DataMember(Name = "SelectionText")]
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
            /// Reached through the string "SelectionIndex" in Execute and ToCode, and editable only
            /// in ByIndex mode.
            /// </summary>
            [DataDriven]
            [Category("Execution")]
            [Description("Selection by index")]
            [DataMember(Name = "SelectionIndex")]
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
            /// Example: ByIndex with SelectionIndex 5 reads "shiftSelecting item with index '5'",
            /// and ByText with "Apple" reads "shiftSelecting item 'Apple'". Any other mode gives
            /// "Unknown operation".
            /// </summary>
            protected override string Description
            {
                get
                {
                    switch (selectionType)
                    {
                        case ListBoxSelectionMode.ByIndex:
                            return string.Format("shiftSelecting item with index '{0}'", SelectionIndex);
                        case ListBoxSelectionMode.ByText:
                            return string.Format("shiftSelecting item '{0}'", SelectionText);
                        default:
                            return "Unknown operation";
                    }
                }
            }

            /// <summary>
            /// Casts the target to IRadListBox and selects with the Shift modifier, using the index
            /// or text that the mode names. A mode value outside the two cases falls through the
            /// switch, so nothing is selected and no error is raised.
            /// </summary>
            public override void Execute(IApplication appHost)
            {
                IRadListBox tc = ControlElement.CastAs<IRadListBox>();


                switch (selectionType)
                {
                    case ListBoxSelectionMode.ByIndex:
                        {
                            // The index is obtained from BindData under the property's own name
                            // and passed with Shift as the modifier.
                            tc.SelectItem(BindData<int>("SelectionIndex"), ListBoxSelectionModifierKey.Shift);
                        }
                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            tc.SelectItem(BindData<string>("SelectionText"), ListBoxSelectionModifierKey.Shift);
                        }
                        break;
                }
            }


            /// <summary>
            /// Writes code that repeats Execute: after the base output, a SelectItem call on the
            /// target with a data expression for the active value and the Shift modifier.
            /// </summary>
            public override void ToCode()
            {
                // This will generate the control code compatiable with the automation library used during test execution
                base.ToCode();


                switch (selectionType)
                {
                    case ListBoxSelectionMode.ByIndex:
                        {
                            ToCodeTargetInvokeMethod("SelectItem",
                                BindDataExpression("SelectionIndex", SelectionIndex),
                                ListBoxSelectionModifierKey.Shift);
                        }
                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            ToCodeTargetInvokeMethod("SelectItem",
                              BindDataExpression("SelectionText", SelectionText),
                              ListBoxSelectionModifierKey.Shift);
                        }
                        break;
                }
            }

            /// <summary>
            /// Exactly one of the two values stays editable: the one the mode uses is set not
            /// read-only, and the other is set read-only. An unrecognised mode changes neither
            /// flag.
            /// </summary>
            private void InitProperties()
            {
                switch (selectionType)
                {
                    case ListBoxSelectionMode.ByIndex:
                        {
                            DynamicReadOnlyProperties["SelectionIndex"] = false;
                            DynamicReadOnlyProperties["SelectionText"] = true;
                        }

                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            DynamicReadOnlyProperties["SelectionIndex"] = true;
                            DynamicReadOnlyProperties["SelectionText"] = false;
                        }

                        break;
                }
            }
        }
    }
}
