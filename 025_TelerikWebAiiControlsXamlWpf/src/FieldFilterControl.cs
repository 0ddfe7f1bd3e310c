/*
 * Wraps a field-filter element of a XAML UI under automation. It exposes three named template
 * parts: the editor content host, the operator drop-down button and the operator list box. It
 * picks an operator by clicking the list item whose text matches. Nothing is cached, so each
 * property searches the element tree again on every read and reflects the UI at that moment. The
 * explicit IFieldFilterControl members only forward to the public ones.
 */
using System.ComponentModel;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System;
using System.Drawing.Design;
using System.Linq;
using ContentControl = ArtOfTest.WebAii.Silverlight.UI.ContentControl;
using Grid = ArtOfTest.WebAii.Silverlight.UI.Grid;
using ListBox = ArtOfTest.WebAii.Silverlight.UI.ListBox;
using ListBoxItem = ArtOfTest.WebAii.Silverlight.UI.ListBoxItem;
using IFieldFilterControl = Telerik.WebAii.Controls.Xaml.IFieldFilterControl;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class FieldFilterControl : ContentControl, IFieldFilterControl
    {
        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public ContentControl FilterEditorContentControl
        {
            get
            {
                return this.Find.ByName<ContentControl>("PART_FilterEditorContentControl");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public RadDropDownButton FilterOperatorsDropDown
        {
            get
            {
                // Several elements can carry the name PART_DropDownButton. Only the first one
                // whose parent Grid is named PART_MainGrid is returned, and FirstOrDefault yields
                // null when none matches.
                return this.Find.AllByName<RadDropDownButton>("PART_DropDownButton").FirstOrDefault(b => b.Parent<Grid>().Name == "PART_MainGrid");
            }
        }

        [Browsable(true)]
        [Editor("Telerik.WebAii.Controls.Xaml.Design.AutomationElementEditor," + XamlConstants.XamlDesignerNamespace, typeof(UITypeEditor))]
        [Category("XAML Properties")]
        public ListBox FilterOperatorsListBox
        {
            get
            {
                // Refreshes the tree first, then switches to a Uid-based search for this one
                // lookup. The finally block restores the caller's strategy even when ByName
                // throws, so later finds on this control keep their usual strategy.
                this.Refresh();
                var oldStrategy = this.Find.Strategy;
                this.Find.Strategy = FindStrategy.Uids;
                try
                {
                    return this.Find.ByName<ListBox>("PART_FilterOperatorsListBox");
                }
                finally
                {
                    this.Find.Strategy = oldStrategy;
                }                
            }            
        }

        public void SelectFilterOperator(string filterOperator)
        {
            // Text is compared with string ==, which is exact and case-sensitive, so "Contains"
            // will not match "contains". When two items have the same text, only the first is
            // clicked.
            var item = this.FilterOperatorsListBox.Find.AllByType<ListBoxItem>().FirstOrDefault(lbi => lbi.Text == filterOperator);

            // An unknown operator raises ArgumentException, and nothing is clicked.
            if (item != null)
            {
                item.User.Click();
            }
            else
            {
                throw new ArgumentException("Invalid filter operator");
            }
        }

        #region IFieldFilterControl

        void IFieldFilterControl.SelectFilterOperator(string filterOperator)
        {
            this.SelectFilterOperator(filterOperator);
        }

        ContentControl IFieldFilterControl.FilterEditorContentControl
        {
            get { return this.FilterEditorContentControl; }
        }

        Telerik.WebAii.Controls.Xaml.IRadDropDownButton IFieldFilterControl.FilterOperatorsDropDown
        {
            get { return this.FilterOperatorsDropDown; }
        }

        ListBox IFieldFilterControl.FilterOperatorsListBox
        {
            get { return this.FilterOperatorsListBox; }
        }
        #endregion //IFieldFilterControl        
    }
}
