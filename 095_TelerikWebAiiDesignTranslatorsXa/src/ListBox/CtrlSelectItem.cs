/*
 * Records and replays a Ctrl-modified selection of one RadListBox item, identified either by its
 * position or by its text. CtrlSelectValues carries the index and text captured from a clicked
 * item into CtrlListBoxSelectAction, which stores both but acts on only the one that SelectionType
 * picks. That mode drives four things together: which of the two fields is editable in the
 * property grid, the wording of Description, the SelectItem overload that Execute calls, and the
 * call that ToCode emits. Both Execute and ToCode pass ListBoxSelectionModifierKey.Ctrl.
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
    /// Holds the value struct and the action descriptor; it has no members of its own.
    /// </summary>
    class CtrlSelectItem
    {

        /// <summary>
        /// Pairs an item's index with its text so both can be passed to the action's constructor as
        /// one argument; ListBoxItemTranslator fills it from the clicked item's Index and Text.
        /// </summary>
        public struct CtrlSelectValues
        {
            private int _index;
            private string _text;

            public CtrlSelectValues(int index, string text)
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
        [DataContract(Name = "CtrlRadListBoxSelectAction")]
        public class CtrlListBoxSelectAction : RadControlActionDescriptor
        {
            /// <summary>
            /// A descriptor made with the parameterless constructor starts in text mode, with empty
            /// text and an index of -1, until values are loaded or edited.
            /// </summary>
            private ListBoxSelectionMode selectionType = ListBoxSelectionMode.ByText;
            private string selectionText = string.Empty;
            private int selectionIndex = -1;

            public CtrlListBoxSelectAction()
                : base()
            { }

            /// <summary>
            /// The target is the list box itself, not the clicked item, so at playback the item is
            /// found again only through the stored index or text. Assigning through SelectionType
            /// rather than the field runs InitProperties and raises a change notification before
            /// the index and text are copied in.
            /// </summary>
            public CtrlListBoxSelectAction(IFrameworkElement target, ListBoxSelectionMode type, CtrlSelectValues values)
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
                // Setting the mode re-runs InitProperties so the unused field is locked in the
                // grid, and RefreshProperties.All makes the designer requery every property so the
                // change in lock shows at once.
                set
                {
                    selectionType = value;
                    InitProperties();
                    OnPropertyChanged("SelectionType");
                }
            }

            /// <summary>
            /// Execute and ToCode look this value up by the string "SelectionText", so renaming the
            /// property means changing those strings as well.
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
            /// Looked up by the string "SelectionIndex" in Execute and ToCode; it is editable only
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
            /// Example: in ByIndex mode with SelectionIndex 3 this reads "CtrlSelecting item with
            /// index '3'"; in ByText mode with SelectionText "Apple" it reads "CtrlSelecting item
            /// 'Apple'". A mode outside these two gives "Unknown operation".
            /// </summary>
            protected override string Description
            {
                get
                {
                    switch (selectionType)
                    {
                        case ListBoxSelectionMode.ByIndex:
                            return string.Format("CtrlSelecting item with index '{0}'", SelectionIndex);
                        case ListBoxSelectionMode.ByText:
                            return string.Format("CtrlSelecting item '{0}'", SelectionText);
                        default:
                            return "Unknown operation";
                    }
                }
            }

            /// <summary>
            /// Casts the stored target to IRadListBox and selects the item with the Ctrl modifier.
            /// A mode other than ByIndex or ByText matches no case, so nothing is selected and no
            /// error is raised.
            /// </summary>
            public override void Execute(IApplication appHost)
            {
                IRadListBox tc = ControlElement.CastAs<IRadListBox>();


                switch (selectionType)
                {
                    case ListBoxSelectionMode.ByIndex:
                        {
                            // The index comes through BindData under the property's own name
                            // rather than from the field directly, and is passed with Ctrl as the
                            // modifier key.
                            tc.SelectItem(
                                BindData<int>("SelectionIndex"),
                                ListBoxSelectionModifierKey.Ctrl);
                        }
                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            tc.SelectItem(
                                BindData<string>("SelectionText"),
                                ListBoxSelectionModifierKey.Ctrl);
                        }
                        break;
                }
            }


            /// <summary>
            /// Emits code that mirrors Execute: after the base output, one SelectItem call on the
            /// target with a data expression for the active value and the Ctrl modifier, so
            /// generated tests select the same way that playback does.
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
                                ListBoxSelectionModifierKey.Ctrl);
                        }
                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            ToCodeTargetInvokeMethod("SelectItem",
                              BindDataExpression("SelectionText", SelectionText),
                              ListBoxSelectionModifierKey.Ctrl);
                        }
                        break;
                }
            }

            /// <summary>
            /// Keeps exactly one of the two values editable: the one the current mode uses is
            /// marked not read-only, and the other is marked read-only. For a mode outside the two
            /// cases both flags keep whatever they held before.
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
