using System;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.WebAii.Controls.Html
{
    /// <summary>
    /// Represents an item that could be found within a <see cref="RadFilter">RadFilter</see> control.
    /// </summary>
    public class RadFilterGroupItem : RadFilterItem
    {
        HtmlAnchor addExpressionLink;
        HtmlAnchor addGroupLink;
        HtmlAnchor operatorLink;
        private string filterOperator;

        /// <summary>
        /// Gets the operator.
        /// </summary>
        public string Operator
        {
            get
            {
                
                try
                {
                    // Read again on every access; when the lookup throws, the last value read is
                    // kept, or null if none was.
                    filterOperator = Find.ByAttributes<HtmlAnchor>("class=rfOper").InnerText;
                }
                catch(NullReferenceException)
                {
                    
                }
                return filterOperator;
            }
        }

        /// <summary>
        /// Gets the group link.
        /// </summary>
        public HtmlAnchor AddGroupLink
        {
            get
            {
                if(addGroupLink==null)
                {
                    // The found link is cached, so it can go stale once the filter DOM changes.
                    addGroupLink = Find.ByAttributes<HtmlAnchor>("class=rfAddGr");
                }
                return addGroupLink;
            }
        }

        /// <summary>
        /// Gets the expression link.
        /// </summary>
        public HtmlAnchor AddExpressionLink
        {
            get
            {
                if(addExpressionLink==null)
                {
                    addExpressionLink = Find.ByAttributes<HtmlAnchor>("class=rfAddExp");
                }
                return addExpressionLink;
            }
        }

        /// <summary>
        /// Gets the filter operator link.
        /// </summary>
        public HtmlAnchor OperatorLink
        {
            get
            {
                if(operatorLink==null)
                {
                    operatorLink = Find.ByAttributes<HtmlAnchor>("class=rfOper");
                }
                return operatorLink;
            }
        }

        /// <summary>
        /// Adds the group.
        /// </summary>
        public void AddGroup()
        {
            AddGroupLink.Click();
        }

        /// <summary>
        /// Adds the expression.
        /// </summary>
        public void AddExpression()
        {
            AddExpressionLink.Click();
        }

        /// <summary>
        /// Opens the filter operator menu.
        /// </summary>
        public void OpenFilterOperatorMenu()
        {
            OperatorLink.Click();
        }
    }
}
