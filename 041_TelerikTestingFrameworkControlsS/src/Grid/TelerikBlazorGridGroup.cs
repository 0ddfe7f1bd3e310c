/*
 * Wraps a grouping row of a Telerik Blazor grid and exposes its group index, its label and a way
 * to toggle it. Each read refreshes first, so the values reflect the current DOM. Group rows are
 * matched only by the k-grouping-row class, with no constraint tying them to a grid.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.TestingFramework.Controls.SynoNia.Blazor.BaseControls;

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Grid
{
    public partial class TelerikBlazorGridGroup : TelerikBlazorHtmlTableRowBase
	{
        public TelerikBlazorGridGroup() : base() { }
        public TelerikBlazorGridGroup(Element element) : base(element) { }

        public int GroupIndex
        {
            get
            {
                this.Refresh();
                // A missing or non-numeric data-group-index makes TryParse fail and leaves
                // groupIndex at 0, so 0 also stands for an absent attribute.
                int.TryParse(this.BaseElement.GetAttributeValueOrEmpty(TelerikBlazorGridConstants.GridDataGroupIndexAttribute), out int groupIndex);
                return groupIndex;
            }
        }

        public string GroupText
        {
            get
            {
                this.Refresh(); 
                // The label is read from the first child of the row's first child, and trimmed.
                return this.BaseElement.Children[0].Children[0].InnerText.Trim();
            }
        }

        public void Toggle(bool simulateRealClick)
        {
            // The toggle is the first span inside the group row whose class contains k-icon. When
            // simulateRealClick is true the span gets MouseClick; otherwise it gets the element's
            // Click.
            HtmlSpan toggle = this.Find.ByExpression<HtmlSpan>(TelerikBlazorGridConstants.GroupToggleButtonFindExpression);
            if (simulateRealClick)
            {
                toggle.MouseClick();
            }
            else
            {
                toggle.Click();
            }
        }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);

            this.ValidateControl();
        }


        protected override void InitializeMatchExpression()
        {
            matchExpression = new HtmlFindExpression( TelerikBlazorGridConstants.GroupItemFindExpression );
        }
    }
}
