/*
 * Wraps a filtering element of a XAML grid and gives typed access to its named parts: the
 * distinct-values panel and list, the select-all check box, the apply, clear and close buttons,
 * two condition combo boxes with a logical-operator combo box, and a string filter editor. Every
 * property runs a fresh Find on each read, so the results follow the live UI rather than a
 * snapshot. SelectDistinctValues picks values by clicking list items whose text matches. The
 * explicit IFilteringControl members only forward to the public members, returning the Rad
 * wrappers through their interface types.
 */
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using UIControl = ArtOfTest.WebAii.Silverlight.UI.Control;
using Grid = ArtOfTest.WebAii.Silverlight.UI.Grid;
using StackPanel = ArtOfTest.WebAii.Silverlight.UI.StackPanel;
using CheckBox = ArtOfTest.WebAii.Silverlight.UI.CheckBox;
using Button = ArtOfTest.WebAii.Silverlight.UI.Button;
using ListBox = ArtOfTest.WebAii.Silverlight.UI.ListBox;
using ListBoxItem = ArtOfTest.WebAii.Silverlight.UI.ListBoxItem;
using IFilteringControl = Telerik.WebAii.Controls.Xaml.IFilteringControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class FilteringControl : UIControl, IFilteringControl
    {
        /// <summary>
        /// These attributes act only at design time: Browsable shows the property in a property
        /// grid, Editor names the editor type as a string joined with the designer namespace, and
        /// Category groups it. This part uses CustomAutomationElementEditor, while the other parts
        /// use AutomationElementEditor.
        /// </summary>
        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.CustomAutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public StackPanel DistinctFilter
        {
            get
            {
                return this.Find.ByName<StackPanel>("PART_DistinctFilter");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public CheckBox SelectAllCheckBox
        {
            get
            {
                return this.Find.ByName<CheckBox>("PART_SelectAllCheckBox");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public RadButton CloseFilterButton
        {
            get
            {
                return this.Find.ByName<RadButton>("PART_FilterCloseButton");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public Button ApplyFilterButton
        {
            get
            {
                return this.Find.ByName<Button>("PART_ApplyFilterButton");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public Button ClearFilterButton
        {
            get
            {
                return this.Find.ByName<Button>("PART_ClearFilterButton");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public RadComboBox Filter1ComboBox
        {
            get
            {
                return this.Find.ByName<RadComboBox>("PART_Filter1ComboBox");
            }
        }
        
        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public RadComboBox Filter2ComboBox
        {
            get
            {
                return this.Find.ByName<RadComboBox>("PART_Filter2ComboBox");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public RadComboBox LogicalOperatorsComboBox
        {
            get
            {
                return this.Find.ByName<RadComboBox>("PART_LogicalOperatorsComboBox");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public ListBox DistinctValuesList
        {
            get
            {
                return this.Find.ByName<ListBox>("PART_DistinctValuesList");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public StringFilterEditor StringFilterEditor
        {
            get
            {
                // Unlike the other parts, this one is found by type rather than by name. It
                // returns the first StringFilterEditor under this control, whatever it is called.
                return this.Find.ByType<StringFilterEditor>();
            }
        }

        /// <summary>
        /// Clicks, in the order given, the list item whose text equals each requested value. A
        /// value listed twice is clicked twice. Example: for values {"A","C"} over items A, B, C,
        /// item A is clicked first and then C, while B is left alone. A null sequence throws as
        /// soon as foreach starts, and an empty one clicks nothing.
        /// </summary>
        public void SelectDistinctValues(IEnumerable<string> distinctValues)
        {
            // The item list is collected once, before any click. Items that appear or disappear
            // because of earlier clicks are not seen by later iterations.
            var allItems = this.DistinctValuesList.Find.AllByType<ListBoxItem>();
            foreach (var distinctValue in distinctValues)
            {
                ListBoxItem item = null;
                // Linear search with exact, case-sensitive comparison. The first item whose text
                // matches wins, so later items with the same text are never clicked.
                foreach (ListBoxItem i in allItems)
                {
                    if (i.Text == distinctValue)
                    {
                        item = i;
                        break;
                    }
                }

                if (item != null)
                {
                    item.User.Click();
                }
                else
                {
                    // Thrown on the first value that has no item. Clicks already made for earlier
                    // values in the sequence are not undone.
                    throw new ArgumentException("Invalid distinct value/s");
                }
            }
        }

        #region IFilteringControl

        void IFilteringControl.SelectDistinctValues(IEnumerable<string> distinctValues)
        {
            this.SelectDistinctValues(distinctValues);
        }

        StackPanel IFilteringControl.DistinctFilter
        {
            get { return this.DistinctFilter; }
        }

        CheckBox IFilteringControl.SelectAllCheckBox
        {
            get { return this.SelectAllCheckBox; }
        }

        /// <summary>
        /// RadButton is returned through IRadButton, which compiles only because RadButton
        /// implements that interface. The combo-box and editor members below rely on the same
        /// conversion.
        /// </summary>
        Telerik.WebAii.Controls.Xaml.IRadButton IFilteringControl.CloseFilterButton
        {
            get { return this.CloseFilterButton; }
        }

        Button IFilteringControl.ApplyFilterButton
        {
            get { return this.ApplyFilterButton; }
        }

        Button IFilteringControl.ClearFilterButton
        {
            get { return this.ClearFilterButton; }
        }

        Telerik.WebAii.Controls.Xaml.IRadComboBox IFilteringControl.Filter1ComboBox
        {
            get { return this.Filter1ComboBox; }
        }

        Telerik.WebAii.Controls.Xaml.IRadComboBox IFilteringControl.Filter2ComboBox
        {
            get { return this.Filter2ComboBox; }
        }

        Telerik.WebAii.Controls.Xaml.IRadComboBox IFilteringControl.LogicalOperatorsComboBox
        {
            get { return this.LogicalOperatorsComboBox; }
        }

        ListBox IFilteringControl.DistinctValuesList
        {
            get { return this.DistinctValuesList; }
        }

        Telerik.WebAii.Controls.Xaml.IStringFilterEditor IFilteringControl.StringFilterEditor
        {
            get { return this.StringFilterEditor; }
        }
        #endregion //IFilteringControl
    }
}
