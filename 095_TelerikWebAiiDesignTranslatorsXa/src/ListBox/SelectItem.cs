/*
 * Records and replays a plain selection of one RadListBox item, with no modifier key, identified
 * either by its position or by its text. SelectValues carries the index and text captured from a
 * clicked item into ListBoxSelectAction, which keeps both but acts on only the one that
 * SelectionType chooses. The mode also sets which field is editable in the property grid, how
 * Description reads, and which SelectItem overload Execute calls and ToCode writes out.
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
    /// Acts only as an outer holder for SelectValues and ListBoxSelectAction.
    /// </summary>
    class SelectItem
    {

        /// <summary>
        /// Bundles an item's index and text into one constructor argument; ListBoxItemTranslator
        /// builds it from the clicked item on an unmodified left click.
        /// </summary>
        public struct SelectValues
        {
            private int _index;
            private string _text;

            public SelectValues(int index, string text)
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
        [DataContract(Name = "RadListBoxSelectAction")]
        public class ListBoxSelectAction : RadControlActionDescriptor
        {
            /// <summary>
            /// When the parameterless constructor is used, the descriptor is in text mode with
            /// empty text and index -1 until values are loaded or edited.
            /// </summary>
            private ListBoxSelectionMode selectionType = ListBoxSelectionMode.ByText;
            private string selectionText = string.Empty;
            private int selectionIndex = -1;

            public ListBoxSelectAction()
                : base()
            { }

            /// <summary>
            /// The target passed in is the list box, not the item. SelectionType is assigned
            /// through its setter, so InitProperties and a change notification run before the index
            /// and text fields are filled.
            /// </summary>
            public ListBoxSelectAction(IFrameworkElement target, ListBoxSelectionMode type, SelectValues values)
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
                // A new mode re-runs InitProperties so the unused value is locked, and
                // RefreshProperties.All makes the grid reload every property to show the new
                // locks.
                set
                {
                    selectionType = value;
                    InitProperties();
                    OnPropertyChanged("SelectionType");
                }
            }

            /// <summary>
            /// Read by the name "SelectionText" in Execute and ToCode, so the property name and
            /// those strings must stay in step.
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
            /// Read by the name "SelectionIndex" in Execute and ToCode, and editable only when the
            /// mode is ByIndex.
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
            /// Example: ByIndex with SelectionIndex 0 reads "selecting item with index '0'", and
            /// ByText with "Apple" reads "selecting item 'Apple'". Any other mode value reads
            /// "Unknown operation".
            /// </summary>
            protected override string Description
            {
                get
                {
                    switch (selectionType)
                    {
                        case ListBoxSelectionMode.ByIndex:
                            return string.Format("selecting item with index '{0}'", SelectionIndex);
                        case ListBoxSelectionMode.ByText:
                            return string.Format("selecting item '{0}'", SelectionText);
                        default:
                            return "Unknown operation";
                    }
                }
            }

            /// <summary>
            /// Casts the target to IRadListBox and calls the SelectItem overload that matches the
            /// mode, without a modifier argument. A mode outside ByIndex and ByText selects nothing
            /// and raises no error.
            /// </summary>
            public override void Execute(IApplication appHost)
            {
                IRadListBox tc = ControlElement.CastAs<IRadListBox>();


                switch (selectionType)
                {
                    case ListBoxSelectionMode.ByIndex:
                        {
                            // The index is fetched through BindData by property name rather than
                            // from the field directly.
                            tc.SelectItem(BindData<int>("SelectionIndex"));
                        }
                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            tc.SelectItem(BindData<string>("SelectionText"));
                        }
                        break;
                }
            }


            /// <summary>
            /// After the base output, writes one SelectItem call on the target with a data
            /// expression for the active value, matching what Execute does at playback.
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
                                BindDataExpression("SelectionIndex", SelectionIndex));
                        }
                        break;
                    case ListBoxSelectionMode.ByText:
                        {
                            ToCodeTargetInvokeMethod("SelectItem",
                              BindDataExpression("SelectionText", SelectionText));
                        }
                        break;
                }
            }

            /// <summary>
            /// Marks the value used by the current mode editable and the other read-only, so
            /// exactly one is editable at a time. A mode outside the two cases leaves both flags as
            /// they were.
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
