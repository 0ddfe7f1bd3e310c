/*
 * Wraps the pivot field list and exposes its named parts: the fields tree, the four field boxes,
 * the defer checkbox and the update button. Each box getter looks up its box by name again on
 * every call, while the tree is looked up once and kept. DragFieldBoxItem ties the parts together
 * by finding an item by its text in one box and dragging it onto another.
 */
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class RadPivotFieldList : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadPivotFieldList
    {
        /// <summary>
        /// Shared by all four box getters, so it holds only whichever box was fetched last.
        /// </summary>
        IRadPivotFieldBox FieldBox;
        IRadPivotFieldListTree FieldTree;

        public RadPivotFieldList()
            : base()
        {
        }

        public override string XamlTag
        {
            get
            {
                return "radpivotfieldlist";
            }
        }

        public IRadPivotFieldListTree FieldListTree
        {
            get
            {
                if (FieldTree == null)
                {
                    // Cached after the first lookup that returns a value; a null result is looked
                    // up again on the next read.
                    FieldTree = this.Find.ByName("PART_Fields").As<RadPivotFieldListTree>();
                }
                return FieldTree;
            }
        }

        public IRadPivotFieldBox ReportFilter
        {
            get
            {
                FieldBox = this.Find.ByName("ReportFilter").As<RadPivotFieldBox>();
                return FieldBox;
            }
        }

        public IRadPivotFieldBox RowLabels
        {
            get
            {
                FieldBox = this.Find.ByName("RowLabels").As<RadPivotFieldBox>();
                return FieldBox;
            }
        }

        public IRadPivotFieldBox ColumnLabels
        {
            get
            {
                FieldBox = this.Find.ByName("ColumnLabels").As<RadPivotFieldBox>();
                return FieldBox;
            }
        }

        public IRadPivotFieldBox Values
        {
            get
            {
                FieldBox = this.Find.ByName("Values").As<RadPivotFieldBox>();
                return FieldBox;
            }
        }

        public void ToggleDeferLayoutUpdate()
        {

            // Located by its visible caption, so a change to that text breaks the lookup.
            this.Find.ByTextContent("Defer Layout Update").As<ArtOfTest.WebAii.Controls.Xaml.Wpf.CheckBox>().Toggle();


        }

        public void UpdateGrid()
        {
            this.Find.ByName("PART_UpdateButton").User.Click();
        }

        public void DragFieldBoxItem(string FieldName, IRadPivotFieldBox SourceList, IRadPivotFieldBox TargetList)
        {
            foreach (RadPivotFieldBoxItem elt in SourceList.FieldBoxItems)
            {
                // Exact, case-sensitive match on the item text; only the first matching item is
                // dragged, and if none matches nothing happens.
                if (FieldName == elt.Text)
                {
                    elt.CastAs<FrameworkElement>().User.DragTo(TargetList.CastAs<FrameworkElement>());
                    break;
                }
            }
        }

    }
}
