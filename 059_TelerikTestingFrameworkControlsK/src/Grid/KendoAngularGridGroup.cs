/*
 * Wraps a grouping row of the grid and gives its position among the grouping rows and its header
 * text. Matching mirrors KendoAngularGridDataItem, except that the k-grouping-row class is
 * required instead of excluded.
 */
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI.Angular.BaseControls;

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Grid
{
    public class KendoAngularGridGroup : KendoAngularHtmlTableRowBase
    {
        public KendoAngularGridGroup()
        {
        }

        public KendoAngularGridGroup(Element element) : base(element)
        {
        }

        public int GroupIndex
        {
            get
            {
                // Collects the siblings whose class contains k-grouping-row and returns this row's
                // position among them by comparing sibling tag indexes. For example, with grouping
                // rows at tag indexes 0, 4 and 9, the row at 4 gives 1. The result is -1 when no
                // sibling matches.
                Element[] elements = BaseElement.Parent.Children.Where(c => c.CssClassAttributeValue.Contains("k-grouping-row")).ToArray();

                for (int i = 0; i < elements.Length; i++)
                {
                    if (elements[i].AbsoluteSiblingTagIndex == BaseElement.AbsoluteSiblingTagIndex)
                    {
                        return i;
                    }
                }

                return -1;
            }
        }

        public string GroupText
        {
            get
            {
                // Reads the trimmed inner text of the first child of the row's first child.
                return BaseElement.Children[0].Children[0].InnerText.Trim();
            }
        }

        public KendoAngularGrid ParentGrid { get; private set; }

        public override void AssignElement(Element e)
        {
            base.AssignElement(e);
            ValidateControl();
        }

        protected override void InitializeMatchExpression()
        {
            var findClause = new HtmlFindExpression(KendoAngularGridConstants.GroupItemFindExpression);
            var hierarchyClause = new HierarchyConstraint(new HtmlFindExpression(KendoAngularGridConstants.DataItemConstraintFindExpression), -1);
            findClause.AddHierarchyConstraint(hierarchyClause);
            matchExpression = findClause;
        }
    }
}
